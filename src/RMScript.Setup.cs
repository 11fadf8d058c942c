/*
 * Builds a scripted two-side wonder race on a random map: the constructor fills default tables and
 * counters, and PostInitSetup runs once to emit the scenario's triggers, units and AI settings.
 * PostInitSetup works through a shared "current trigger": each block creates or switches to a
 * named trigger and then adds conditions and effects, so the order of calls decides which trigger
 * each effect lands in. It sets ages and unit permissions and rebalances units. It then places
 * both bases and schedules timed attack waves. It feeds attack and patrol coordinates to the AI,
 * adds win and loss triggers on wonder counts, and sets up patrol camps that grow on a timer or
 * when the human army gets large.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    /// <summary>
    /// Terrain and animal lookups keyed by name and by picker region type; the constructor creates
    /// them empty and nothing here adds entries.
    /// </summary>
    public Dictionary<string, RMScript.TerrainData> terrainList;
    public Dictionary<RMScript.TerrainPickerRegionType, RMScript.AnimalCollective> animalList;
    private Class playerGroupingClass;
    private string m_PopupTextResourceBonus;
    private int m_CurrentCTTriggerIndex;
    private int m_CurrentCHTriggerIndex;
    private int m_TechStatusActive;
    private int m_TechStatusObtainable;
    /// <summary>
    /// One starting id per row, eight rows, matching the eight rows of each per-age table below.
    /// </summary>
    private int[] m_TechData_Start;
    /// <summary>
    /// Eight rows by three columns, read as [row, column]; ChampionAge and DummyAge have the same
    /// shape, so one row index selects matching entries across all three tables and
    /// m_TechData_Start.
    /// </summary>
    private int[,] m_TechData_Age;
    private int[,] m_TechData_ChampionAge;
    /// <summary>
    /// Most cells are -1; only two rows hold any other value.
    /// </summary>
    private int[,] m_TechData_DummyAge;
    private int _gtCurrentTrackingIndex;
    private readonly int _gtLevelsPerTier;
    private readonly int _gtMaxPlayerLevel;
    /// <summary>
    /// The nugget HP, melee and ranged tables are parallel arrays of five entries each, so index i
    /// in one lines up with index i in the others.
    /// </summary>
    private readonly float[] _gtNuggetHp;
    private readonly float[] _gtNuggetMeleeDps;
    private readonly float[] _gtNuggetRangedDps;
    private readonly string _gtPlayerTier;
    private readonly int _gtStartingPlayerLevel;
    private int m_CurrentCampIndex;
    private int m_CurrentGroupIndex;
    private int m_CurrentForceCompleteIndex;
    private int m_CurrentObjectIndex;
    private int m_CurrentAreaIndex;
    private int m_MaxPopAllowed;
    private string m_DefaultTerrain;

    /// <summary>
    /// All defaults live here rather than in field initializers, so the readonly _gt fields are
    /// also assigned here and cannot change afterwards.
    /// </summary>
    public RMScript()
    {
      this.terrainList = new Dictionary<string, RMScript.TerrainData>();
      this.animalList = new Dictionary<RMScript.TerrainPickerRegionType, RMScript.AnimalCollective>();
      this.playerGroupingClass = new Class("player Grouping");
      this.m_PopupTextResourceBonus = "{61954}";
      // Several trigger, camp and group counters start at 1001, while the force-complete, object
      // and area counters start at 1.
      this.m_CurrentCTTriggerIndex = 1001;
      this.m_CurrentCHTriggerIndex = 1001;
      // Tech status codes passed to TriggerEffect_SetTechStatus, with active as 2 and obtainable
      // as 1.
      this.m_TechStatusActive = 2;
      this.m_TechStatusObtainable = 1;
      this.m_TechData_Start = new int[8]{ 74, 113, 780, 833, 1916, 1420, 1576, 2364 };
      this.m_TechData_Age = new int[8, 3]{ { 0, 1, 2 }, { 110, 111, 112 }, { 773, 774, 775 }, { 830, 831, 832 }, { 1917, 1918, 1919 }, { 1483, 1418, 1419 }, { 1573, 1574, 1575 }, { 2365, 2366, 2367 } };
      this.m_TechData_ChampionAge = new int[8, 3]{ { 0, 1498, 1179 }, { 110, 111, 112 }, { 1777, 1499, 1181 }, { 1757, 1500, 1180 }, { 1917, 1992, 1993 }, { 1483, 1501, 1505 }, { 1744, 1646, 1648 }, { 2365, 2467, 2468 } };
      this.m_TechData_DummyAge = new int[8, 3]{ { -1, -1, -1 }, { 442, 443, 444 }, { -1, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 }, { 1484, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } };
      this._gtCurrentTrackingIndex = 1001;
      this._gtLevelsPerTier = 5;
      this._gtMaxPlayerLevel = 40;
      this._gtNuggetHp = new float[5]{ 150f, 180f, 225f, 450f, 700f };
      this._gtNuggetMeleeDps = new float[5]{ 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
      this._gtNuggetRangedDps = new float[5]{ 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
      this._gtPlayerTier = "GT_PlayerTier";
      this._gtStartingPlayerLevel = 20;
      this.m_CurrentCampIndex = 1001;
      this.m_CurrentGroupIndex = 1001;
      this.m_CurrentForceCompleteIndex = 1;
      this.m_CurrentObjectIndex = 1;
      this.m_CurrentAreaIndex = 1;
      this.m_MaxPopAllowed = 180;
      this.m_DefaultTerrain = "Greek Coast";
    }

    /// <summary>
    /// Emits every trigger, placement and AI instruction for the scenario in one pass, with no
    /// return value. cSpawnerClass is only passed through to the camp helpers. objSet is not read
    /// in this method.
    /// </summary>
    private void PostInitSetup(Class cSpawnerClass, RMScript.ExternalObjectSet objSet)
    {
      // Player slots are fixed numbers: 1 human, 2 AI rival, 3 village, 5 optional co-op human, 6
      // wave spawner and 7 patrols. The checks and AI calls below use these literals.
      int humanPlayer = 1;
      int aiPlayer = 2;
      int coopPlayer = 5;
      int villagePlayer = 3;
      int wavePlayer = 6;
      int patrolPlayer = 7;
      int humanPriestCount = 2;
      int humanVillagerCount = 2;
      int aiPriestCount = 2;
      int aiVillagerCount = 2;
      string wonderName = "bldg_wonderfoundation";
      // Co-op mode is on only when slot 5 is a human player; every later branch that adds co-op
      // units, routes or larger thresholds keys off this flag.
      bool isCoop = RandomMap.IsPlayerHuman(coopPlayer);
      RMScript.Vector<int> humanWonderLoc = new RMScript.Vector<int>();
      humanWonderLoc.X = 125;
      humanWonderLoc.Z = 119;
      RMScript.Vector<int> humanTempleLoc = new RMScript.Vector<int>();
      humanTempleLoc.X = 90;
      humanTempleLoc.Z = 123;
      RMScript.Vector<int> humanTownCenterLoc = new RMScript.Vector<int>();
      humanTownCenterLoc.X = 90;
      humanTownCenterLoc.Z = 103;
      RMScript.Vector<int> coopHeroLoc = new RMScript.Vector<int>();
      coopHeroLoc.X = 103;
      coopHeroLoc.Z = 69;
      RMScript.Vector<int> spyglassLoc = new RMScript.Vector<int>();
      spyglassLoc.X = 358;
      spyglassLoc.Z = 376;
      RMScript.Vector<int> aiTempleLoc = new RMScript.Vector<int>();
      aiTempleLoc.X = 362;
      aiTempleLoc.Z = 410;
      RMScript.Vector<int> aiTownCenterLoc = new RMScript.Vector<int>();
      aiTownCenterLoc.X = 393;
      aiTownCenterLoc.Z = 383;
      // Wave timing in seconds: wave i fires at firstWaveDelay + waveInterval * i. For example,
      // wave 0 fires at 120 s and wave 3 at 120 + 130 * 3 = 510 s.
      float waveInterval = 130f;
      float firstWaveDelay = 120f;
      string waveSpawnLoc = "364,0,429";
      float priestWaveDelay = 480f;
      float priestWaveRandomDelay = 120f;
      // With no QuestID variable this reads -1, and that value is passed to both quest objective
      // effects further down.
      int questId = RandomMap.VariableGet("QuestID", -1);
      // Prefixes come from alliance variables. If HumanAlliance reads 1, humanPrefix is "A01_", so
      // the priest unit becomes "A01_spc_priest".
      string humanPrefix = string.Format("A0{0}_", RandomMap.VariableGet("HumanAlliance", 1));
      string aiPrefix = string.Format("A0{0}_", RandomMap.VariableGet("AIAlliance", 2));
      string villagePrefix = string.Format("A0{0}_", RandomMap.VariableGet("VillageAlliance", 3));
      // The co-op player reuses the human player's alliance prefix, so both train and receive the
      // same prefixed units.
      string coopPrefix = humanPrefix;
      RandomMap.CreateArmy(humanPlayer, "human wonder");
      RandomMap.CreateArmy(aiPlayer, "ai wonder");
      // The age-up trigger runs immediately and puts players 1 and 2, plus player 5 in co-op, into
      // age 2 before any other setup trigger fires.
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("age up"));
      RandomMap.SetTriggerRunImmediately(true);
      RMScript.TriggerEffect_PlayerSetAge(humanPlayer, 2);
      RMScript.TriggerEffect_PlayerSetAge(aiPlayer, 2);
      if (isCoop)
      {
        RMScript.TriggerEffect_PlayerSetAge(coopPlayer, 2);
        RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("PRO_TIP"));
        RandomMap.SetTriggerRunImmediately(true);
        RMScript.TriggerEffect_ShowProtip("TIP_Shared_AllianceWonder");
      }
      string humanWonderLocString = RandomMap.GetTriggerLocationString(humanWonderLoc.X, humanWonderLoc.Z);
      string spyglassLocString = RandomMap.GetTriggerLocationString(spyglassLoc.X, spyglassLoc.Z);
      // Everything is forbidden for both humans first, and the next trigger re-enables only the
      // listed units. Reversing these steps would leave the humans with nothing to build.
      this.UtilsCH_ForbidAllUnits(humanPlayer);
      this.UtilsCH_ForbidAllUnits(coopPlayer);
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("Enable Alliance units"));
      RandomMap.SetTriggerRunImmediately(true);
      RMScript.TriggerEffect_UnforbidAndEnableUnit(humanPlayer, humanPrefix + "spc_priest");
      RMScript.TriggerEffect_UnforbidAndEnableUnit(humanPlayer, humanPrefix + "civ_villager");
      RMScript.TriggerEffect_UnforbidAndEnableUnit(humanPlayer, humanPrefix + "bldg_guardtower");
      // The storehouse name is resolved from the human player's civ rather than the alliance
      // prefix.
      RMScript.TriggerEffect_UnforbidAndEnableUnit(humanPlayer, this.UtilsCH_GetPlayerCivUnitBySuffix(humanPlayer, "Bldg_Storehouse"));
      RMScript.TriggerEffect_UnforbidAndEnableUnit(aiPlayer, aiPrefix + "spc_priest");
      RMScript.TriggerEffect_UnforbidAndEnableUnit(aiPlayer, aiPrefix + "civ_villager");
      if (isCoop)
      {
        RMScript.TriggerEffect_UnforbidAndEnableUnit(coopPlayer, coopPrefix + "spc_priest");
        RMScript.TriggerEffect_UnforbidAndEnableUnit(coopPlayer, coopPrefix + "civ_villager");
      }
      // The tech ids are applied as-is with the active status code 2; the AI also gets its tech
      // upgrades straight after at zero delay.
      RMScript.TriggerEffect_SetTechStatus(villagePlayer, 1319, this.m_TechStatusActive);
      RMScript.TriggerEffect_SetTechStatus(aiPlayer, 593, this.m_TechStatusActive);
      // Age 4 and tech levels of 4 for TOW and WAL are applied to the AI player only.
      RMScript.TechLevelSet techLevelSet = new RMScript.TechLevelSet();
      techLevelSet.PlayerAge = 4;
      techLevelSet.TOW_TechLevel = 4;
      techLevelSet.WAL_TechLevel = 4;
      this.UtilsCH_UpgradeTech(aiPlayer, techLevelSet, 0.0f);
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("Modify Units"));
      RandomMap.SetTriggerRunImmediately(true);
      // Wonder build points are 3600 for the human and 13000 for the AI, so the AI wonder needs
      // over 3.6 times the work. The two wonder-count triggers near the end turn that race into
      // the quest result.
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + wonderName, RMScript.ModifyProtoUnitFields.BuildPoints, 3600f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.BuildPoints, -20f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + "spc_priest", RMScript.ModifyProtoUnitFields.CostGold, 50f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + "spc_priest", RMScript.ModifyProtoUnitFields.TrainPoints, 5f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + "civ_villager", RMScript.ModifyProtoUnitFields.CostFood, 50f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, humanPrefix + "civ_villager", RMScript.ModifyProtoUnitFields.TrainPoints, 5f);
      RMScript.TriggerEffect_ModifyProtounit(humanPlayer, "Qst_SpawnPoint2", RMScript.ModifyProtoUnitFields.PopCapAddition, waveInterval);
      // AI buildings use the alliance prefix here, and the next block changes the civ-prefixed
      // towers as well.
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + wonderName, RMScript.ModifyProtoUnitFields.BuildPoints, 13000f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.Hitpoints, 2000f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.BuildPoints, -20f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.RangedBonusVsShip, 5f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.RangedBonusVsBuilding, 9f);
      // Adds 70 to the pop cap given by the AI town center.
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiPrefix + "bldg_towncenter", RMScript.ModifyProtoUnitFields.PopCapAddition, 70f);
      // The towers are modified under both the civ prefix and the alliance prefix.
      string aiCivPrefix = this.Core_GetCivPrefix(RandomMap.GetPlayerCiv(aiPlayer));
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiCivPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.Hitpoints, 10000f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiCivPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.RangedAttackPierce, 50f);
      RMScript.TriggerEffect_ModifyProtounit(aiPlayer, aiCivPrefix + "bldg_guardtower", RMScript.ModifyProtoUnitFields.RangedBonusVsBuilding, 4f);
      // Village villagers get 300 HP and a crush hand-attack change of -4.
      RMScript.TriggerEffect_ModifyProtounit(villagePlayer, villagePrefix + "civ_villager", RMScript.ModifyProtoUnitFields.Hitpoints, 300f);
      RMScript.TriggerEffect_ModifyProtounit(villagePlayer, villagePrefix + "civ_villager", RMScript.ModifyProtoUnitFields.HandAttackCrush, -4f);
      RMScript.TriggerEffect_ModifyProtounit(coopPlayer, "Qst_SpawnPoint2", RMScript.ModifyProtoUnitFields.PopCapAddition, 32f);
      RMScript.TriggerEffect_ModifyProtounit(coopPlayer, "eg_cav_nomadcav_e", RMScript.ModifyProtoUnitFields.Speed, 1f);
      // This is the same unit type the patrol armies and camps deploy further down, so these
      // villager bonus changes apply to every patrol unit of player 7.
      RMScript.TriggerEffect_ModifyProtounit(patrolPlayer, this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), RMScript.ModifyProtoUnitFields.HandBonusVsAbstractVillager, -0.5f);
      RMScript.TriggerEffect_ModifyProtounit(patrolPlayer, this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), RMScript.ModifyProtoUnitFields.RangedBonusVsAbstractVillager, -0.5f);
      // Each ObjectDef places one group at a single point. Locations are in meters and converted
      // to map fractions; the priests and army are offset 7 m on both axes from their building, so
      // priests stand at (83,116).
      RMScript.ObjectDef templeDef = new RMScript.ObjectDef("Temple 1");
      templeDef.AddItem(humanPrefix + "bldg_temple", 1, 0.0f);
      templeDef.PlaceAtLoc(humanPlayer, RandomMap.XMetersToFraction(humanTempleLoc.X), RandomMap.ZMetersToFraction(humanTempleLoc.Z), 1);
      RMScript.ObjectDef humanPriestsDef = new RMScript.ObjectDef("Priests 1");
      humanPriestsDef.AddItem(humanPrefix + "spc_priest", humanPriestCount, 3f);
      humanPriestsDef.PlaceAtLoc(humanPlayer, RandomMap.XMetersToFraction(humanTempleLoc.X - 7), RandomMap.ZMetersToFraction(humanTempleLoc.Z - 7), 1);
      RMScript.ObjectDef townCenterDef = new RMScript.ObjectDef("TC 1");
      townCenterDef.AddItem(humanPrefix + "bldg_towncenter", 1, 0.0f);
      townCenterDef.PlaceAtLoc(humanPlayer, RandomMap.XMetersToFraction(humanTownCenterLoc.X), RandomMap.ZMetersToFraction(humanTownCenterLoc.Z), 1);
      RMScript.ObjectDef humanArmyDef = new RMScript.ObjectDef("Army 1");
      humanArmyDef.AddItem(humanPrefix + "civ_villager", humanVillagerCount, 3f);
      humanArmyDef.AddItem(this.UtilsCH_GetScout(humanPlayer), 1, 4f);
      // In solo play the hero joins the human starting army. In co-op it goes to the co-op player
      // instead, at its own location with its own buildings.
      if (!isCoop)
        humanArmyDef.AddItem(humanPrefix + "hero01", 1, 4f);
      humanArmyDef.PlaceAtLoc(humanPlayer, RandomMap.XMetersToFraction(humanTownCenterLoc.X - 7), RandomMap.ZMetersToFraction(humanTownCenterLoc.Z - 7), 1);
      if (isCoop)
      {
        RMScript.ObjectDef coopHeroDef = new RMScript.ObjectDef("Hero coop");
        string coopHero = coopPrefix + "hero01";
        coopHeroDef.AddItem(coopHero, 1, 0.0f);
        coopHeroDef.PlaceAtLoc(coopPlayer, RandomMap.XMetersToFraction(coopHeroLoc.X), RandomMap.ZMetersToFraction(coopHeroLoc.Z), 1);
        // The three recruit buildings sit around the co-op hero. Barracks at (88,49), ranged at
        // (93,74) and cavalry at (113,59) come from offsets of (-15,-20), (-10,+5) and (+10,-10)
        // applied to (103,69).
        this.UtilsCT_CreateRecruitBuildingAndTriggers("COOP_Barracks", coopPlayer, 8, coopHero, RandomMap.XMetersToFraction(coopHeroLoc.X - 15), RandomMap.ZMetersToFraction(coopHeroLoc.Z - 20), "eg_bldg_barracks", "eg_inf_khopesh_c", 6f, 10);
        this.UtilsCT_CreateRecruitBuildingAndTriggers("COOP_Ranged", coopPlayer, 8, coopHero, RandomMap.XMetersToFraction(coopHeroLoc.X - 10), RandomMap.ZMetersToFraction(coopHeroLoc.Z + 5), "NPC_Badari_SlingerRange", "eg_arc_nomadarc_c", 6f, 5);
        this.UtilsCT_CreateRecruitBuildingAndTriggers("COOP_Cavalry", coopPlayer, 8, coopHero, RandomMap.XMetersToFraction(coopHeroLoc.X + 10), RandomMap.ZMetersToFraction(coopHeroLoc.Z - 10), "eg_bldg_stables", "eg_cav_nomadcav_e", 12f, 3);
        string coopHeroLocString = RandomMap.GetTriggerLocationString(coopHeroLoc.X, coopHeroLoc.Z);
        // The camp helper's result is made the current trigger, so the minimap flare below is
        // added to that trigger.
        RandomMap.SwitchToTrigger(this.UtilsCA_MakeCampAtLoc(coopPlayer, "", coopHero, 0.0f, 10f, coopHeroLocString, cSpawnerClass, RandomMap.XMetersToFraction(coopHeroLoc.X), RandomMap.ZMetersToFraction(coopHeroLoc.Z), "", 1));
        RMScript.TriggerEffect_FlareMinimap(coopPlayer, 3f, coopHeroLocString, "true");
      }
      // The AI temple, two priests and two villagers are one ObjectDef, so they are placed
      // together at the AI temple location, 7 m apart as given.
      RMScript.ObjectDef aiPriestsDef = new RMScript.ObjectDef("Priests 2");
      aiPriestsDef.AddItem(aiPrefix + "bldg_temple", 1, 0.0f);
      aiPriestsDef.AddItem(aiPrefix + "spc_priest", aiPriestCount, 7f);
      aiPriestsDef.AddItem(aiPrefix + "civ_villager", aiVillagerCount, 7f);
      aiPriestsDef.PlaceAtLoc(aiPlayer, RandomMap.XMetersToFraction(aiTempleLoc.X), RandomMap.ZMetersToFraction(aiTempleLoc.Z), 1);
      RMScript.ObjectDef aiTownCenterDef = new RMScript.ObjectDef("Army 2");
      aiTownCenterDef.AddItem(aiPrefix + "bldg_towncenter", 1, 0.0f);
      aiTownCenterDef.PlaceAtLoc(aiPlayer, RandomMap.XMetersToFraction(aiTownCenterLoc.X), RandomMap.ZMetersToFraction(aiTownCenterLoc.Z), 1);
      // The spyglass revealer is created for the human player, at (358,376) near the AI base.
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("Spyglass Spawn"));
      RandomMap.SetTriggerRunImmediately(true);
      RMScript.TriggerEffect_UnitCreate(humanPlayer, "SpyglassRevealer", spyglassLocString);
      // Each element of waves is one attack wave's unit list; its Count sets how many wave
      // triggers are made and which waves count as final.
      List<List<RMScript.UnitDataSet>> waves = this.SetUpWaveAttacks(aiPlayer);
      // Both route lists end at the human wonder location, so every wave path runs from the AI
      // side to the human wonder.
      List<string> waveDirection = new List<string>();
      List<string> eastPath = new List<string>();
      List<string> northPath = new List<string>();
      eastPath.Add("338,0,218");
      eastPath.Add("226,0,83");
      eastPath.Add("150,0,57");
      eastPath.Add(humanWonderLocString);
      northPath.Add("284,0,391");
      northPath.Add("203,0,352");
      northPath.Add("166,0,288");
      northPath.Add("143,0,233");
      northPath.Add("61,0,194");
      northPath.Add("55,0,148");
      northPath.Add(humanWonderLocString);
      List<RMScript.Vector<int>> eastPathPoints = new List<RMScript.Vector<int>>();
      eastPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 338,
        Z = 218
      });
      eastPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 226,
        Z = 83
      });
      eastPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 150,
        Z = 57
      });
      eastPathPoints.Add(humanWonderLoc);
      List<RMScript.Vector<int>> northPathPoints = new List<RMScript.Vector<int>>();
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 284,
        Z = 391
      });
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 203,
        Z = 352
      });
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 166,
        Z = 288
      });
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 143,
        Z = 233
      });
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 61,
        Z = 194
      });
      northPathPoints.Add(new RMScript.Vector<int>()
      {
        X = 55,
        Z = 148
      });
      northPathPoints.Add(humanWonderLoc);
      // Every wave, and the delayed priest wave, spawns at this single point by the AI base.
      waveDirection.Add(waveSpawnLoc);
      // The escort list starts with one entry of two AI-prefixed priests.
      List<RMScript.UnitDataSet> priestWave = new List<RMScript.UnitDataSet>();
      priestWave.Add(new RMScript.UnitDataSet(aiPrefix + "spc_priest", 2));
      // Each wave gets a quest variable that starts it, and a separate trigger sets that variable
      // on a timer.
      for (int waveIndex = 0; waveIndex < waves.Count; ++waveIndex)
      {
        int pathChoice = RandomMap.RandInt(0, 1);
        // For example, with six waves, waveIndex 5 fires at 120 + 130 * 5 = 770 s.
        float waveTime = firstWaveDelay + waveInterval * waveIndex;
        int palaceIndex = -1;
        string waveVar = "SendWaveAttack" + waveIndex.ToString();
        // The last two waves are tied to the palace health variables instead of SendWaveAttack.
        // With six waves, indexes 4 and 5 give palaceIndex 0 and 1 and the variables
        // P1_PALACEHEALTH_1 and P1_PALACEHEALTH_2.
        if (waveIndex >= waves.Count - 2)
        {
          palaceIndex = waveIndex - (waves.Count - 2);
          waveVar = "P1_PALACEHEALTH_" + (palaceIndex + 1).ToString();
        }
        // From the third wave on, a priest escort spawns under the same quest variable condition
        // as the main wave.
        if (waveIndex >= 2)
        {
          RandomMap.SwitchToTrigger(this.UtilsWA_SpawnWave(0.0f, wavePlayer, priestWave, 1, 0.0f, waveDirection, pathChoice != 0 ? northPath : eastPath));
          RMScript.TriggerCondition_QuestVarCheck(waveVar, "==", 1);
        }
        // The main wave takes the same path as its priest escort.
        RandomMap.SwitchToTrigger(this.UtilsWA_SpawnWave(0.0f, wavePlayer, waves[waveIndex], 1, 0.0f, waveDirection, pathChoice != 0 ? northPath : eastPath));
        // The spawn trigger waits for its variable to equal 1, and the QuestVarsWave trigger below
        // sets it to 1.
        RMScript.TriggerCondition_QuestVarCheck(waveVar, "==", 1);
        // This trigger is set to OR mode with its default Always condition removed, so its timer
        // is the only condition. When the timer expires it sets the wave variable to 1.
        RandomMap.CreateTrigger("QuestVarsWave" + waveIndex.ToString());
        RandomMap.SetTriggerOr(true);
        RandomMap.RemoveTriggerCondition("Always");
        RMScript.TriggerCondition_Timer(waveTime);
        RMScript.TriggerEffect_QuestVarSet(waveVar, 1);
      }
      // The delayed priest path has three points and ends at (148,132), not at the human wonder
      // like the wave paths.
      List<string> priestWavePath = new List<string>();
      priestWavePath.Add("338,0,218");
      priestWavePath.Add("226,0,83");
      priestWavePath.Add("148,0,132");
      // The list now holds two entries of two priests each for this delayed spawn.
      priestWave.Add(new RMScript.UnitDataSet(aiPrefix + "spc_priest", 2));
      // The delay is 480 s plus a random amount between 0 and 120, so this spawn comes somewhere
      // in roughly 480 to 600 s.
      this.UtilsWA_SpawnWave(priestWaveDelay + RandomMap.RandFloat(0.0f, priestWaveRandomDelay), wavePlayer, priestWave, Direction: waveDirection, StartPosition: priestWavePath);
      // These 37 points are sent to the AI, in list order, as attack targets.
      List<RMScript.Vector<float>> attackPoints = new List<RMScript.Vector<float>>();
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 261f,
        Z = 272f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 27f,
        Z = 415f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 15f,
        Z = 388f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 73f,
        Z = 396f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 95f,
        Z = 396f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 160f,
        Z = 420f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 158f,
        Z = 398f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 78f,
        Z = 345f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 28f,
        Z = 284f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 103f,
        Z = 335f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 124f,
        Z = 320f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 139f,
        Z = 300f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 68f,
        Z = 234f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 201f,
        Z = 278f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 242f,
        Z = 321f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 278f,
        Z = 315f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 307f,
        Z = 295f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 284f,
        Z = 268f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 273f,
        Z = 236f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 198f,
        Z = 218f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 201f,
        Z = 127f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 241f,
        Z = 181f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 267f,
        Z = 72f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 332f,
        Z = 108f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 376f,
        Z = 177f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 436f,
        Z = 207f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 421f,
        Z = 203f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 429f,
        Z = 175f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 406f,
        Z = 176f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 407f,
        Z = 125f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 381f,
        Z = 125f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 299f,
        Z = 38f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 316f,
        Z = 15f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 336f,
        Z = 24f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 390f,
        Z = 53f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 414f,
        Z = 74f
      });
      attackPoints.Add(new RMScript.Vector<float>()
      {
        X = 415f,
        Z = 20f
      });
      // The AI call order matters: initializeArrays gets the point count first, then each point is
      // sent as an X call followed by its Z call, so both arrays fill in step.
      RandomMap.CreateTrigger("AI func");
      RMScript.TriggerEffect_AIFunc(aiPlayer, "initializeArrays", attackPoints.Count);
      for (int index = 0; index < attackPoints.Count; ++index)
      {
        RMScript.TriggerEffect_AIFunc(aiPlayer, "addXCoord", (int) attackPoints[index].X);
        RMScript.TriggerEffect_AIFunc(aiPlayer, "addZCoord", (int) attackPoints[index].Z);
      }
      // The random index list has a length given by the helper; each entry is sent to the AI one
      // call at a time.
      List<int> indexList = this.GenerateRandomAttackIndexList(attackPoints.Count);
      for (int index = 0; index < indexList.Count; ++index)
        RMScript.TriggerEffect_AIFunc(aiPlayer, "addRandomIndex", indexList[index]);
      // The AI is pointed at the village player, with a distance value of 150 and resource
      // settings of 8 and 4. Player 6 gets its own gather instruction.
      RMScript.TriggerEffect_AIFunc(aiPlayer, "setPlayerToAttack", villagePlayer);
      RMScript.TriggerEffect_AIFunc(aiPlayer, "setMaxVillageDistance", 150);
      RMScript.TriggerEffect_AIFunc(aiPlayer, "beginWonderAttacks", -1);
      RMScript.TriggerEffect_AIFunc(aiPlayer, "setUnitIDToRepair", -1);
      RMScript.TriggerEffect_AIFunc(aiPlayer, "setGiveResourcesInterval", 8);
      RMScript.TriggerEffect_AIFunc(aiPlayer, "setGiveResourcesAmount", 4);
      RMScript.TriggerEffect_AIFunc(wavePlayer, "useVillagersToGather", -1);
      // If the AI has exactly one completed wonder unit, the quest fails with DEFEAT.
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("AI Built Wonder"));
      RMScript.TriggerCondition_PlayerUnitCount(aiPlayer, aiPrefix + wonderName, "==", 1);
      RMScript.TriggerEffect_QuestObjectiveFail(questId, "DEFEAT");
      // If the human has exactly one completed wonder unit, the BuildWonder objective completes.
      // With the 3600 and 13000 build points this decides the race.
      RandomMap.SwitchToTrigger(RandomMap.CreateTrigger("HumanWonderCounterCheck"));
      RMScript.TriggerCondition_PlayerUnitCount(humanPlayer, humanPrefix + wonderName, "==", 1);
      RMScript.TriggerEffect_QuestObjectiveComplete(questId, "BuildWonder");
      // Routes are lists of meter coordinates in travel order, and the first point of each route
      // is where its army is deployed.
      List<RMScript.Vector<int>> patrolRoute1 = new List<RMScript.Vector<int>>();
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 159,
        Z = 313
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 156,
        Z = 440
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 82,
        Z = 403
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 25,
        Z = 414
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 18,
        Z = 387
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 73,
        Z = 339
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 33,
        Z = 295
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 125,
        Z = 289
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 104,
        Z = 239
      });
      patrolRoute1.Add(new RMScript.Vector<int>()
      {
        X = 155,
        Z = 236
      });
      List<RMScript.Vector<int>> patrolRoute2 = new List<RMScript.Vector<int>>();
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 166,
        Z = 240
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 210,
        Z = 231
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 241,
        Z = 209
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 217,
        Z = 238
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 250,
        Z = 117
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 294,
        Z = 181
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 293,
        Z = 228
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 296,
        Z = 306
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 263,
        Z = 306
      });
      patrolRoute2.Add(new RMScript.Vector<int>()
      {
        X = 192,
        Z = 273
      });
      List<RMScript.Vector<int>> patrolRoute3 = new List<RMScript.Vector<int>>();
      patrolRoute3.Add(new RMScript.Vector<int>()
      {
        X = 338,
        Z = 184
      });
      patrolRoute3.Add(new RMScript.Vector<int>()
      {
        X = 296,
        Z = 93
      });
      patrolRoute3.Add(new RMScript.Vector<int>()
      {
        X = 313,
        Z = 63
      });
      patrolRoute3.Add(new RMScript.Vector<int>()
      {
        X = 396,
        Z = 71
      });
      patrolRoute3.Add(new RMScript.Vector<int>()
      {
        X = 419,
        Z = 174
      });
      List<RMScript.Vector<int>> patrolRoute4 = new List<RMScript.Vector<int>>();
      patrolRoute4.Add(new RMScript.Vector<int>()
      {
        X = 320,
        Z = 395
      });
      patrolRoute4.Add(new RMScript.Vector<int>()
      {
        X = 340,
        Z = 360
      });
      patrolRoute4.Add(new RMScript.Vector<int>()
      {
        X = 385,
        Z = 354
      });
      patrolRoute4.Add(new RMScript.Vector<int>()
      {
        X = 340,
        Z = 360
      });
      List<RMScript.Vector<int>> patrolRoute5 = new List<RMScript.Vector<int>>();
      patrolRoute5.Add(new RMScript.Vector<int>()
      {
        X = 420,
        Z = 386
      });
      patrolRoute5.Add(new RMScript.Vector<int>()
      {
        X = 380,
        Z = 396
      });
      patrolRoute5.Add(new RMScript.Vector<int>()
      {
        X = 366,
        Z = 435
      });
      patrolRoute5.Add(new RMScript.Vector<int>()
      {
        X = 398,
        Z = 396
      });
      List<List<RMScript.Vector<int>>> patrolRoutes = new List<List<RMScript.Vector<int>>>();
      patrolRoutes.Add(patrolRoute1);
      patrolRoutes.Add(patrolRoute2);
      patrolRoutes.Add(patrolRoute3);
      // In co-op each of the first three routes is copied with its points rotated, so the doubled
      // patrols start halfway round the same loops.
      if (isCoop)
      {
        List<List<RMScript.Vector<int>>> rotatedRoutes = new List<List<RMScript.Vector<int>>>();
        for (int routeIndex = 0; routeIndex < patrolRoutes.Count; ++routeIndex)
        {
          List<RMScript.Vector<int>> rotatedRoute = new List<RMScript.Vector<int>>();
          // For example, route 1 has ten points, so offset is 5 and the copy starts at point index
          // 5 (33,295) before wrapping. Route 3 has five points, offset 2, and its copy visits
          // indexes 2, 3, 4, 0, 1.
          int offset = patrolRoutes[routeIndex].Count / 2;
          for (int pointIndex = 0; pointIndex < patrolRoutes[routeIndex].Count; ++pointIndex)
            rotatedRoute.Add(patrolRoutes[routeIndex][(offset + pointIndex) % patrolRoutes[routeIndex].Count]);
          rotatedRoutes.Add(rotatedRoute);
        }
        patrolRoutes.AddRange(rotatedRoutes);
      }
      // basePatrolCount is 3 in solo and 6 in co-op. Routes 4 and 5 are appended after it and
      // become the last two patrols.
      int basePatrolCount = patrolRoutes.Count;
      patrolRoutes.Add(patrolRoute4);
      patrolRoutes.Add(patrolRoute5);
      int strongPatrolCount = 2;
      // Co-op doubles the base patrol size from 1 to 2 units, and the strong patrols stay at 4.
      int unitsPerPatrol = isCoop ? 2 : 1;
      int strongPatrolSize = 4;
      int patrolArmy = -1;
      string patrolStartLoc = "";
      RandomMap.CreateTrigger("PATROL");
      RandomMap.SetTriggerRunImmediately(true);
      RMScript.TriggerEffect_AIFunc(patrolPlayer, "setPatrolCount", patrolRoutes.Count);
      RMScript.TriggerEffect_AIFunc(patrolPlayer, "setMaxPatrolSize", unitsPerPatrol);
      // For each route an army is made and deployed at the first point, then the AI gets the point
      // count, every X and Z pair in order, and finally the army id. createPatrolWithArmy must
      // come last so the route is complete.
      for (int routeIndex = 0; routeIndex < patrolRoutes.Count; ++routeIndex)
      {
        patrolArmy = RandomMap.CreateArmy(patrolPlayer, "Patrol army " + routeIndex.ToString());
        patrolStartLoc = RandomMap.GetTriggerLocationString(patrolRoutes[routeIndex][0].X, patrolRoutes[routeIndex][0].Z);
        // Only the last strongPatrolCount routes get the strong size. In solo there are 5 routes,
        // so indexes 3 and 4 (routes 4 and 5) get 4 units and the others get 1; in co-op indexes 6
        // and 7 get 4.
        RMScript.TriggerEffect_ArmyDeploy(patrolPlayer, patrolArmy, this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), patrolStartLoc, patrolRoutes.Count - routeIndex <= strongPatrolCount ? strongPatrolSize : unitsPerPatrol, "true");
        RMScript.TriggerEffect_AIFunc(patrolPlayer, "addNewPatrol", patrolRoutes[routeIndex].Count);
        for (int pointIndex = 0; pointIndex < patrolRoutes[routeIndex].Count; ++pointIndex)
        {
          RMScript.TriggerEffect_AIFunc(patrolPlayer, "addPatrolXCoord", patrolRoutes[routeIndex][pointIndex].X);
          RMScript.TriggerEffect_AIFunc(patrolPlayer, "addPatrolZCoord", patrolRoutes[routeIndex][pointIndex].Z);
        }
        RMScript.TriggerEffect_AIFunc(patrolPlayer, "createPatrolWithArmy", patrolArmy);
      }
      // The patrol camp sits 25 m past the AI town center on both axes, at (418,408).
      RMScript.Vector<int> campLoc = new RMScript.Vector<int>();
      campLoc.X = aiTownCenterLoc.X + 25;
      campLoc.Z = aiTownCenterLoc.Z + 25;
      string campLocString = RandomMap.GetTriggerLocationString(campLoc.X, campLoc.Z);
      // Both patrol increase variables start at 1, and the Patrol Increase triggers later set each
      // one to 0. The two later camps take these variable names.
      RandomMap.CreateTrigger("Initial Patrol Quest Vars");
      RandomMap.SetTriggerRunImmediately(true);
      RMScript.TriggerEffect_QuestVarSet("IncreasePatrol1", 1);
      RMScript.TriggerEffect_QuestVarSet("IncreasePatrol2", 1);
      // The camp totals are base patrols times units per patrol plus the 8 strong-patrol units.
      // Solo gives 3*1+8 = 11, then 14 and 17 for the two increases; co-op gives 6*2+8 = 20, then
      // 26 and 32.
      int strongPatrolUnits = strongPatrolSize * strongPatrolCount;
      this.UtilsCA_MakeCampAtLoc(patrolPlayer, "", this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), 0.0f, 20f, campLocString, cSpawnerClass, RandomMap.XMetersToFraction(campLoc.X), RandomMap.ZMetersToFraction(campLoc.Z), "", basePatrolCount * unitsPerPatrol + strongPatrolUnits);
      // These two camps use a first argument of 5 where the first camp uses 0, and each is tied to
      // one of the increase variables.
      this.UtilsCA_MakeCampAtLoc(patrolPlayer, "", this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), 5f, 20f, campLocString, cSpawnerClass, RandomMap.XMetersToFraction(campLoc.X), RandomMap.ZMetersToFraction(campLoc.Z), "IncreasePatrol1", basePatrolCount * (unitsPerPatrol + 1) + strongPatrolUnits);
      this.UtilsCA_MakeCampAtLoc(patrolPlayer, "", this.UtilsCH_GetCivUnitBuiltBy_CAV01(aiPlayer, 2, 2), 5f, 20f, campLocString, cSpawnerClass, RandomMap.XMetersToFraction(campLoc.X), RandomMap.ZMetersToFraction(campLoc.Z), "IncreasePatrol2", basePatrolCount * (unitsPerPatrol + 2) + strongPatrolUnits);
      // OR mode with Always removed lets either condition fire this trigger: 540 s pass, or the
      // humans' combined land military reaches 10, or 20 in co-op.
      RandomMap.CreateTrigger("Patrol Increase 1");
      RandomMap.SetTriggerOr(true);
      RandomMap.RemoveTriggerCondition("Always");
      RMScript.TriggerCondition_Timer(540f);
      // The count covers the human player together with the co-op slot, so in co-op both players'
      // armies count toward the threshold.
      RMScript.TriggerCondition_PlayerUnitCountCoop(humanPlayer, coopPlayer, "LogicalTypeLandMilitary", ">=", isCoop ? 20 : 10);
      RMScript.TriggerEffect_QuestVarSet("IncreasePatrol1", 0);
      // The AI patrol size rises by one here and by two in Patrol Increase 2, matching the larger
      // camp totals above.
      RMScript.TriggerEffect_AIFunc(patrolPlayer, "setMaxPatrolSize", unitsPerPatrol + 1);
      // The second increase fires at 780 s or at 18 land military, or 36 in co-op, whichever comes
      // first.
      RandomMap.CreateTrigger("Patrol Increase 2");
      RandomMap.SetTriggerOr(true);
      RandomMap.RemoveTriggerCondition("Always");
      RMScript.TriggerCondition_Timer(780f);
      RMScript.TriggerCondition_PlayerUnitCountCoop(humanPlayer, coopPlayer, "LogicalTypeLandMilitary", ">=", isCoop ? 36 : 18);
      RMScript.TriggerEffect_QuestVarSet("IncreasePatrol2", 0);
      RMScript.TriggerEffect_AIFunc(patrolPlayer, "setMaxPatrolSize", unitsPerPatrol + 2);
    }
}
