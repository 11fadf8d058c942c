/*
 * Runs the script against RandomMap and checks the triggers, units, armies and replacements it
 * records. Each trigger entry is turned into a "Name key=value ..." string, and the tests compare
 * those strings. Run resets RandomMap's static state and sets a fixed setup before calling Main,
 * so every test starts from the same seed-0 random sequence. Because that state is static and
 * shared, the assembly attribute turns off parallel test runs. Helpers look triggers up by name
 * and follow wave routes through their linked triggers.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RMScriptTests
{
   /// <summary>
   /// The defaults are AI player 2 on civ 1, player 5 not human (solo), no PlayerLevel variable and
   /// scenario "Quest.scn". Passing null for the scenario leaves the variable unset. Setting player
   /// 5 human is what these tests call coop.
   /// </summary>
   static void Run(int nAiCiv = 1, bool bCoop = false, string strPlayerLevel = null, string strScenarioFile = "Quest.scn")
   {
      RandomMap.Reset();
      if (strScenarioFile != null)
      {
         RandomMap.MapVariables["scenarioFile"] = strScenarioFile;
      }
      if (strPlayerLevel != null)
      {
         RandomMap.MapVariables["PlayerLevel"] = strPlayerLevel;
      }
      RandomMap.MapVariables["QuestID"] = "7";
      RandomMap.PlayerCivs[2] = nAiCiv;
      RandomMap.PlayerHuman[5] = bCoop;
      // The spawn point is given in metres. PlaceExternalObjects converts it to fractions and
      // RandomMap converts it back, so it is expected at "95,100".
      RandomMap.ExternalObjects.Add(new RandomMap.ExternalObject { mProtoUnit = "Qst_SpawnPoint2", mPlayer = 1, mX = 95f, mZ = 100f });
      new RMScript().Main();
   }

   static RandomMap.Trigger Trigger(string strName)
   {
      // Single throws when no trigger or more than one trigger has the name, so each lookup also
      // checks the name is unique.
      return RandomMap.Triggers.Single(t => t.mName == strName);
   }

   static string Describe(RandomMap.TriggerEntry entry)
   {
      // Every condition list starts with "Always", because RandomMap.CreateTrigger adds it to each
      // new trigger.
      return entry.mName + string.Concat(entry.mParams.Select(p => " " + p.Key + "=" + p.Value));
   }

   static List<string> Conditions(RandomMap.Trigger trigger)
   {
      return trigger.mConditions.Select(Describe).ToList();
   }

   static List<string> Effects(RandomMap.Trigger trigger)
   {
      return trigger.mEffects.Select(Describe).ToList();
   }

   static List<string> Effects(string strName)
   {
      return Effects(Trigger(strName));
   }

   static List<string> UnitsOf(int playerID)
   {
      return RandomMap.Units.Where(u => u.mPlayer == playerID).Select(u => u.mProtoUnit + " " + u.mX + "," + u.mZ).ToList();
   }

   // the locations a wave's army is sent to, following each move's linked trigger
   static List<string> WavePath(RandomMap.Trigger spawnTrigger)
   {
      List<string> path = new List<string>();
      // Starts from the last Army Move of the spawn trigger, which UtilsWA_SpawnWave adds after
      // the deploys to send the army to StartPosition[0].
      RandomMap.TriggerEntry move = spawnTrigger.mEffects.Last(e => e.mName == "Army Move");
      while (true)
      {
         path.Add(move.mParams["Location"]);
         // Follows the LinkedTrigger ids until -1. For StartPosition [A, B, C], the spawn moves to
         // A linked to step 1. Step 1 waits for the army within 10 of A and moves it to B, linked
         // to step 2. Step 2 waits near B and moves to C with -1. The path is therefore [A, B, C].
         int next = int.Parse(move.mParams["LinkedTrigger"]);
         if (next == -1)
         {
            return path;
         }
         RandomMap.Trigger step = RandomMap.Triggers[next];
         // Step triggers must start inactive, so that only the previous move's link can turn them
         // on.
         Assert.False(step.mActive);
         // PlayerID=6 is fixed here, so only player 6's waves can be followed.
         Assert.Contains("Army Distance To Point PlayerID=6 ArmyID=" + move.mParams["ArmyID"] + " Location=" + path.Last() + " Operator=< Distance=10", Conditions(step));
         move = step.mEffects.Single();
      }
   }

   static List<RandomMap.Trigger> WaveSpawnTriggers(string strQuestVar)
   {
      // A wave's spawn trigger is found by the quest variable it waits on. "Operator===" is the
      // key "Operator" with the value "==".
      return RandomMap.Triggers.Where(t => t.mName.EndsWith("_SPAWN") && Conditions(t).Contains("Quest Var Check QuestVar=" + strQuestVar + " Operator=== Value=1")).ToList();
   }

   static List<string> AIFuncs(string strTrigger, int playerID)
   {
      string prefix = "AI Func PlayerID=" + playerID + " Function=";
      return Effects(strTrigger).Where(e => e.StartsWith(prefix)).Select(e => e.Substring(prefix.Length)).ToList();
   }

   [Fact]
   public void LoadsTheQuestMap()
   {
      // A PlayerLevel of 33 is expected to give player tier 2 in the "UtilsGT_Init" trigger.
      Run(strPlayerLevel: "33");

      Assert.Equal("Done.", RandomMap.StatusText);
      Assert.Equal("Quest.scn", RandomMap.ScenarioFile);
      Assert.Equal("Greek Coast", RandomMap.Terrain);
      Assert.True(RandomMap.SkipBeautify);
      Assert.Contains(new KeyValuePair<string, string>("Ce_Bldg_LookoutTower", "Gr_Bldg_LookoutTower"), RandomMap.Replacements);
      Assert.Contains(new KeyValuePair<string, string>("Pe_Bldg_House", "Eg_Bldg_House"), RandomMap.Replacements);
      Assert.Contains(new KeyValuePair<string, string>("Pe_WallStraight2", "Eg_WallStraight2"), RandomMap.Replacements);
      // The external object is the first unit of player 1, so external objects are placed before
      // player 1's other units.
      Assert.Equal("Qst_SpawnPoint2 95,100", UnitsOf(1)[0]);
      Assert.Contains("Quest Var Set QuestVar=GT_PlayerTier Value=2", Effects("UtilsGT_Init"));
   }

   [Fact]
   public void RefusesToLoadWithoutScenarioFile()
   {
      // Without a scenarioFile, the script records only the failure status: no triggers,
      // replacements or units.
      Run(strScenarioFile: null);

      Assert.Equal("Failed to load. Invalid scenarioFile.", RandomMap.StatusText);
      Assert.Empty(RandomMap.Triggers);
      Assert.Empty(RandomMap.Replacements);
      Assert.Empty(RandomMap.Units);
   }

   /// <summary>
   /// UtilsGT_PreInit uses Math.Clamp to hold the level within the starting and max levels before
   /// dividing. These cases expect tier 4 for a level of 99 and tier 0 for a level of 5.
   /// </summary>
   [Theory]
   [InlineData("99", 4)]
   [InlineData("5", 0)]
   public void PlayerTierIsHeldWithinTheLevels(string strPlayerLevel, int nTier)
   {
      Run(strPlayerLevel: strPlayerLevel);

      Assert.Contains("Quest Var Set QuestVar=GT_PlayerTier Value=" + nTier, Effects("UtilsGT_Init"));
   }

   [Fact]
   public void AiCivZeroUsesPlainWallsAndTheFirstWaveSet()
   {
      Run(nAiCiv: 0);

      Assert.Contains(new KeyValuePair<string, string>("Pe_WallStraight2", "WallStraight2"), RandomMap.Replacements);
      // For civ 0, walls are replaced by "WallStraight2" without a civ prefix, and the first
      // wave's first deploy is four Npc_Myc_Hoplite.
      Assert.EndsWith("ProtoUnit=Npc_Myc_Hoplite Location=364,0,429 Count=4 Option=true", Effects(WaveSpawnTriggers("SendWaveAttack0").Single())[0]);
   }

   [Fact]
   public void SetsUpTheSoloQuest()
   {
      Run();

      Assert.Equal(new[] { "Player Set Age PlayerID=1 Age=2", "Player Set Age PlayerID=2 Age=2" }, Effects("age up"));
      Assert.DoesNotContain(RandomMap.Triggers, t => t.mName == "PRO_TIP");
      // Triggers are listed in creation order. The forbid trigger must run immediately and be
      // created before "Enable Alliance units", so the unforbid comes after the forbid.
      int forbid = RandomMap.Triggers.FindIndex(t => Effects(t).Contains("Forbid All Units PlayerID=1"));
      Assert.True(RandomMap.Triggers[forbid].mRunImmediately);
      Assert.True(forbid < RandomMap.Triggers.IndexOf(Trigger("Enable Alliance units")));
      Assert.Contains("Unforbid And Enable Unit PlayerID=1 ProtoUnit=Gr_Bldg_Storehouse", Effects("Enable Alliance units"));
      Assert.Contains("Modify Protounit PlayerID=1 ProtoUnit=A01_bldg_wonderfoundation Field=BuildPoints Delta=3600", Effects("Modify Units"));
      Assert.Contains("Modify Protounit PlayerID=7 ProtoUnit=Eg_Cav_NomadCav_R Field=HandBonusVsAbstractVillager Delta=-0.5", Effects("Modify Units"));
      // This trigger runs immediately, which means UtilsCH_UpgradeTech got a delay of 0 or less
      // and added no Timer. It holds one Set Tech Status for each age from 2 up to PlayerAge whose
      // table entry isn't -1, then the TOW and WAL levels.
      RandomMap.Trigger techs = RandomMap.Triggers.Single(t => Effects(t).Contains("Set Tech Line Level PlayerID=2 TechLine=TOW Level=4"));
      Assert.True(techs.mRunImmediately);
      Assert.Equal(new[] { "Set Tech Status PlayerID=2 TechID=110 Status=2", "Set Tech Status PlayerID=2 TechID=111 Status=2", "Set Tech Status PlayerID=2 TechID=112 Status=2", "Set Tech Line Level PlayerID=2 TechLine=TOW Level=4", "Set Tech Line Level PlayerID=2 TechLine=WAL Level=4" }, Effects(techs));
      // Player 1's units in placement order. Items placed with a count of 2, such as the two
      // priests, share one spot, because RandomMap places every copy at the given point.
      Assert.Equal(new[] { "Qst_SpawnPoint2 95,100", "A01_bldg_temple 90,123", "A01_spc_priest 83,116", "A01_spc_priest 83,116", "A01_bldg_towncenter 90,103", "A01_civ_villager 83,96", "A01_civ_villager 83,96", "Gr_Cav_Scout 83,96", "A01_hero01 83,96" }, UnitsOf(1));
      // A non-human player 5 receives no units.
      Assert.Empty(UnitsOf(5));
      Assert.Equal(new[] { "Unit Create PlayerID=1 ProtoUnit=SpyglassRevealer Location=358,0,376" }, Effects("Spyglass Spawn"));
      Assert.Contains("Player Unit Count PlayerID=2 ProtoUnit=A02_bldg_wonderfoundation Operator=== Count=1", Conditions(Trigger("AI Built Wonder")));
      Assert.Equal(new[] { "Quest Objective Fail QuestID=7 Objective=DEFEAT" }, Effects("AI Built Wonder"));
      Assert.Contains("Player Unit Count PlayerID=1 ProtoUnit=A01_bldg_wonderfoundation Operator=== Count=1", Conditions(Trigger("HumanWonderCounterCheck")));
      Assert.Equal(new[] { "Quest Objective Complete QuestID=7 Objective=BuildWonder" }, Effects("HumanWonderCounterCheck"));
   }

   [Fact]
   public void SetsUpTheCoopQuest()
   {
      Run(bCoop: true);

      Assert.Contains("Player Set Age PlayerID=5 Age=2", Effects("age up"));
      Assert.Equal(new[] { "Show Protip Protip=TIP_Shared_AllianceWonder" }, Effects("PRO_TIP"));
      Assert.DoesNotContain(UnitsOf(1), u => u.StartsWith("A01_hero01"));
      // In coop, the hero goes to player 5 instead of player 1, along with a barracks, a slinger
      // and stables.
      Assert.Equal(new[] { "A01_hero01 103,69", "eg_bldg_barracks 88,49", "NPC_Badari_SlingerRange 93,74", "eg_bldg_stables 113,59" }, UnitsOf(5));
      RandomMap.Trigger barracks = RandomMap.Triggers.Single(t => t.mName.StartsWith("COOP_Barracks"));
      Assert.True(barracks.mLoop);
      // The recruit trigger loops. It waits 6 seconds of train time and needs the hero within 8 of
      // the barracks at "88,0,49". It stops once 10 khopesh units exist.
      Assert.Equal(new[] { "Always", "Timer Seconds=6", "Player Unit In Range PlayerID=5 ProtoUnit=A01_hero01 Location=88,0,49 Range=8", "Player Unit Count PlayerID=5 ProtoUnit=eg_inf_khopesh_c Operator=< Count=10" }, Conditions(barracks));
      Assert.Equal(new[] { "Unit Create PlayerID=5 ProtoUnit=eg_inf_khopesh_c Location=88,0,49" }, Effects(barracks));
      Assert.Contains("Player Unit Count PlayerID=5 ProtoUnit=eg_arc_nomadarc_c Operator=< Count=5", Conditions(RandomMap.Triggers.Single(t => t.mName.StartsWith("COOP_Ranged"))));
      Assert.Contains("Player Unit Count PlayerID=5 ProtoUnit=eg_cav_nomadcav_e Operator=< Count=3", Conditions(RandomMap.Triggers.Single(t => t.mName.StartsWith("COOP_Cavalry"))));
      // The hero camp is found by its cap of one hero. Its last effect flares the minimap at the
      // hero's spot.
      List<string> heroCamp = Effects(RandomMap.Triggers.Single(t => t.mName.EndsWith("_SPAWN") && Conditions(t).Contains("Player Unit Count PlayerID=5 ProtoUnit=A01_hero01 Operator=< Count=1")));
      Assert.Equal("Flare Minimap PlayerID=5 Duration=3 Location=103,0,69 Option=true", heroCamp.Last());
   }

   [Fact]
   public void MakesCampsAtALocation()
   {
      RandomMap.Reset();
      RMScript script = new RMScript();

      // locX 0.2 and locZ 0.4 on the 500-metre map give the deploy location "100,0,200". With a
      // start delay of 30, the spawn trigger is inactive, loops every 5 seconds and has priority
      // 4. A separate START trigger fires it after 30 seconds. Camp numbering starts at 1001.
      int spawn = script.UtilsCA_MakeCampAtLoc(7, "", "Gr_Inf_Hoplite", 30f, 5f, "100,0,100", new Class("spawners"), 0.2f, 0.4f, "", 6);
      RandomMap.Trigger spawnTrigger = RandomMap.Triggers[spawn];
      Assert.Equal("UtilsCA_CAMPL_1001_TRIGGER_SPAWN", spawnTrigger.mName);
      Assert.True(spawnTrigger.mLoop);
      Assert.False(spawnTrigger.mActive);
      Assert.Equal(4, spawnTrigger.mPriority);
      Assert.Equal(new[] { "Always", "Timer Seconds=5", "Player Unit Count PlayerID=7 ProtoUnit=Gr_Inf_Hoplite Operator=< Count=6", "Player Population PlayerID=7 Operator=< Count=180", "Quest Var Check QuestVar=ATTACK_COMPLETE Operator=== Value=0" }, Conditions(spawnTrigger));
      Assert.StartsWith("Army Deploy PlayerID=7 ArmyID=0 ProtoUnit=Gr_Inf_Hoplite Location=100,0,200 Count=1", Effects(spawnTrigger)[0]);
      RandomMap.Trigger start = Trigger("UtilsCA_CAMPL_1001_TRIGGER_START");
      Assert.Contains("Timer Seconds=30", Conditions(start));
      Assert.Equal(new[] { "Fire Event TriggerID=" + spawn }, Effects(start));

      // With a start delay of 0, the spawn trigger is active from the start with priority 0 and no
      // START trigger. The camp index has moved on to 1002.
      RandomMap.Trigger slowCamp = RandomMap.Triggers[script.UtilsCA_MakeCampAtLoc(7, "", "Gr_Inf_Hoplite", 0f, 20f, "100,0,100", new Class("spawners"), 0.2f, 0.4f, "", 6)];
      Assert.Equal("UtilsCA_CAMPL_1002_TRIGGER_SPAWN", slowCamp.mName);
      Assert.True(slowCamp.mActive);
      Assert.Equal(0, slowCamp.mPriority);
      Assert.DoesNotContain(RandomMap.Triggers, t => t.mName == "UtilsCA_CAMPL_1002_TRIGGER_START");
   }

   [Fact]
   public void MakesCampsInAnArea()
   {
      RandomMap.Reset();
      RMScript script = new RMScript();
      Class spawners = new Class("spawners");

      // A null area, or an empty factory unit, returns -1 before any trigger is created.
      Assert.Equal(-1, script.UtilsCA_MakeCampInArea(7, "Gr_Bldg_Barracks", "Gr_Inf_Hoplite", 0f, 10f, "", spawners, null, "", 5));
      Assert.Equal(-1, script.UtilsCA_MakeCampInArea(7, "", "Gr_Inf_Hoplite", 0f, 10f, "", spawners, new Area("camp", 200f, 300f), "", 5));
      Assert.Empty(RandomMap.Triggers);

      // The barracks stands at the area's 200,300 metres. The spawn army holds the factory's
      // object def, and the spawn trigger waits for that army to be within 10 of the area.
      RandomMap.Trigger spawnTrigger = RandomMap.Triggers[script.UtilsCA_MakeCampInArea(7, "Gr_Bldg_Barracks", "Gr_Inf_Hoplite", 0f, 10f, "", spawners, new Area("camp", 200f, 300f), "", 5)];
      Assert.Equal("UtilsCA_CAMPA_1001_TRIGGER_SPAWN", spawnTrigger.mName);
      RandomMap.Unit factory = RandomMap.Units.Single();
      Assert.Equal("Gr_Bldg_Barracks 7 200,300", factory.mProtoUnit + " " + factory.mPlayer + " " + factory.mX + "," + factory.mZ);
      RandomMap.Army spawnArmy = RandomMap.Armies.Single(a => a.mName == "UtilsCA_CAMPA_1001_ARMY_SPAWN");
      Assert.Equal(new[] { factory.mObjectDef }, spawnArmy.mObjectDefs);
      Assert.Contains("Army Distance To Point PlayerID=7 ArmyID=" + spawnArmy.mID + " Location=200,0,300 Operator=< Distance=10", Conditions(spawnTrigger));
      Assert.Contains("Player Unit Count PlayerID=7 ProtoUnit=Gr_Inf_Hoplite Operator=< Count=5", Conditions(spawnTrigger));
   }

   [Theory]
   [InlineData(false, 11, 14, 17)]
   [InlineData(true, 20, 26, 32)]
   public void MakesPatrolReinforcementCamps(bool bCoop, int nFirstCap, int nSecondCap, int nThirdCap)
   {
      // Solo caps are 11/14/17 and coop caps are 20/26/32. The second and third camps also wait
      // until IncreasePatrol1 and IncreasePatrol2 are 0.
      Run(bCoop: bCoop);

      List<RandomMap.Trigger> camps = RandomMap.Triggers.Where(t => t.mName.StartsWith("UtilsCA_CAMPL_") && t.mName.EndsWith("_SPAWN") && Conditions(t).Any(c => c.StartsWith("Player Unit Count PlayerID=7"))).ToList();
      Assert.Equal(3, camps.Count);
      Assert.Contains("Player Unit Count PlayerID=7 ProtoUnit=Eg_Cav_NomadCav_R Operator=< Count=" + nFirstCap, Conditions(camps[0]));
      Assert.DoesNotContain(Conditions(camps[0]), c => c.Contains("IncreasePatrol"));
      Assert.Contains("Player Unit Count PlayerID=7 ProtoUnit=Eg_Cav_NomadCav_R Operator=< Count=" + nSecondCap, Conditions(camps[1]));
      Assert.Contains("Quest Var Check QuestVar=IncreasePatrol1 Operator=== Value=0", Conditions(camps[1]));
      Assert.Contains("Player Unit Count PlayerID=7 ProtoUnit=Eg_Cav_NomadCav_R Operator=< Count=" + nThirdCap, Conditions(camps[2]));
      Assert.Contains("Quest Var Check QuestVar=IncreasePatrol2 Operator=== Value=0", Conditions(camps[2]));
   }

   [Fact]
   public void SendsAttackWaves()
   {
      Run();

      // Timer trigger i waits 120 + 130·i seconds (120, 250, 380, 510, 640, 770) and sets the
      // quest variable that that wave's spawn triggers check. It is also an OR trigger.
      string[] waveVars = { "SendWaveAttack0", "SendWaveAttack1", "SendWaveAttack2", "SendWaveAttack3", "P1_PALACEHEALTH_1", "P1_PALACEHEALTH_2" };
      for (int i = 0; i < waveVars.Length; i++)
      {
         RandomMap.Trigger timer = Trigger("QuestVarsWave" + i);
         Assert.True(timer.mOr);
         Assert.Equal(new[] { "Timer Seconds=" + (120 + 130 * i) }, Conditions(timer));
         Assert.Equal(new[] { "Quest Var Set QuestVar=" + waveVars[i] + " Value=1" }, Effects(timer));

         List<RandomMap.Trigger> spawns = WaveSpawnTriggers(waveVars[i]);
         // From the third variable on there are two spawns per wave. The first deploys only
         // priests and follows the same path.
         Assert.Equal(i >= 2 ? 2 : 1, spawns.Count);
         List<string> path = WavePath(spawns.Last());
         Assert.Equal("125,0,119", path.Last());
         Assert.All(spawns, s => Assert.All(Effects(s).Where(e => e.StartsWith("Army Deploy")), e => Assert.Contains("PlayerID=6 ", e)));
         Assert.All(spawns, s => Assert.All(Effects(s).Where(e => e.StartsWith("Army Deploy")), e => Assert.Contains(" Location=364,0,429 ", e)));
         if (i >= 2)
         {
            Assert.Equal(new[] { "A02_spc_priest" }, spawns[0].mEffects.Where(e => e.mName == "Army Deploy").Select(e => e.mParams["ProtoUnit"]));
            Assert.Equal(path, WavePath(spawns[0]));
         }
      }
      Assert.EndsWith("ProtoUnit=npc_nubian_warrior Location=364,0,429 Count=5 Option=true", Effects(WaveSpawnTriggers("SendWaveAttack0").Single())[0]);

      // This is the only wave spawn with a Timer, since UtilsWA_SpawnWave adds one only when Delay
      // plus the random part is above 0. The wait must lie between 480 and 600 seconds.
      RandomMap.Trigger priestWave = RandomMap.Triggers.Single(t => t.mName.StartsWith("UtilsWA_") && Conditions(t).Any(c => c.StartsWith("Timer")));
      float delay = float.Parse(priestWave.mConditions.Single(c => c.mName == "Timer").mParams["Seconds"], System.Globalization.CultureInfo.InvariantCulture);
      Assert.InRange(delay, 480f, 600f);
      Assert.Equal(2, Effects(priestWave).Count(e => e.StartsWith("Army Deploy PlayerID=6") && e.Contains("ProtoUnit=A02_spc_priest Location=364,0,429 Count=2")));
      // A three-point route means one move in the spawn trigger plus two linked step triggers.
      Assert.Equal(new[] { "338,0,218", "226,0,83", "148,0,132" }, WavePath(priestWave));
   }

   [Fact]
   public void OrdersTheAiAttacks()
   {
      Run();

      // Expected layout: initializeArrays 37 at index 0, then 37 x/z pairs at 1..74 (the last x at
      // 73), then 37 addRandomIndex calls at 75..111, then six setup calls from 112.
      List<string> funcs = AIFuncs("AI func", 2);
      Assert.Equal("initializeArrays Value=37", funcs[0]);
      Assert.Equal("addXCoord Value=261", funcs[1]);
      Assert.Equal("addZCoord Value=272", funcs[2]);
      Assert.Equal("addXCoord Value=415", funcs[73]);
      Assert.Equal("addZCoord Value=20", funcs[74]);
      List<int> order = funcs.Skip(75).Take(37).Select(f => int.Parse(f.Substring("addRandomIndex Value=".Length))).ToList();
      // Sorting the indices and comparing with 0..36 checks that GenerateRandomAttackIndexList's
      // insertion shuffle holds each index exactly once, without fixing the random order.
      Assert.Equal(Enumerable.Range(0, 37), order.OrderBy(n => n));
      Assert.Equal(new[] { "setPlayerToAttack Value=3", "setMaxVillageDistance Value=150", "beginWonderAttacks Value=-1", "setUnitIDToRepair Value=-1", "setGiveResourcesInterval Value=8", "setGiveResourcesAmount Value=4" }, funcs.Skip(112));
   }

   [Theory]
   [InlineData(false, 5, 1, "159,0,313")]
   [InlineData(true, 8, 2, "73,0,339")]
   public void SendsPatrols(bool bCoop, int nPatrols, int nUnitsPerPatrol, string strFourthStart)
   {
      // Solo makes 5 patrols of 1 unit and coop makes 8 of 2. The first patrol always starts at
      // 159,0,313, and the last two deploy 4 units at fixed points.
      Run(bCoop: bCoop);

      List<string> patrol = Effects("PATROL");
      Assert.Equal("AI Func PlayerID=7 Function=setPatrolCount Value=" + nPatrols, patrol[0]);
      Assert.Equal("AI Func PlayerID=7 Function=setMaxPatrolSize Value=" + nUnitsPerPatrol, patrol[1]);
      List<string> deploys = patrol.Where(e => e.StartsWith("Army Deploy")).ToList();
      Assert.Equal(nPatrols, deploys.Count);
      Assert.Contains("Location=159,0,313 Count=" + nUnitsPerPatrol + " ", deploys[0]);
      // In solo this rechecks deploys[0], because the expected start there is the same as the
      // first patrol's. In coop it checks the fourth patrol.
      Assert.Contains("Location=" + strFourthStart + " ", deploys[bCoop ? 3 : 0]);
      Assert.Contains("Location=320,0,395 Count=4 ", deploys[nPatrols - 2]);
      Assert.Contains("Location=420,0,386 Count=4 ", deploys[nPatrols - 1]);

      // the last patrol: its army deployed, then its route in order, then the patrol made with that army
      RandomMap.Army lastArmy = RandomMap.Armies.Single(a => a.mName == "Patrol army " + (nPatrols - 1));
      int last = patrol.IndexOf(deploys[nPatrols - 1]);
      Assert.Contains("ArmyID=" + lastArmy.mID + " ProtoUnit=Eg_Cav_NomadCav_R ", patrol[last]);
      string prefix = "AI Func PlayerID=7 Function=";
      // The order matters. Right after the last deploy come addNewPatrol with the point count 4,
      // then an x and z for each point, then createPatrolWithArmy with that army's id.
      Assert.Equal(new[] { "addNewPatrol Value=4", "addPatrolXCoord Value=420", "addPatrolZCoord Value=386", "addPatrolXCoord Value=380", "addPatrolZCoord Value=396", "addPatrolXCoord Value=366", "addPatrolZCoord Value=435", "addPatrolXCoord Value=398", "addPatrolZCoord Value=396", "createPatrolWithArmy Value=" + lastArmy.mID }, patrol.Skip(last + 1).Select(e => e.Substring(prefix.Length)));
   }
}
