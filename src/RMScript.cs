/*
 * Builds a map from a scenario file named by a map variable, and sets up AI spawn camps through
 * engine triggers. Main reads scenarioFile and stops with a status message if it is empty.
 * Otherwise it registers object replacements, loads terrain and the scenario, places external
 * objects under a questTargets class, runs terrain generation and ends with post-init setup. The
 * two camp builders place a factory, store its position as a trigger location and wire chained
 * triggers that repeatedly deploy units there and optionally march them to a target. Both builders
 * share m_CurrentCampIndex, which makes each camp's object, army and trigger names unique and is
 * raised once per finished camp.
 */
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
   /// <summary>
   /// Places a factory inside spawnArea and builds the triggers that spawn from it. It returns the
   /// spawn trigger id, or -1 without touching m_CurrentCampIndex.
   /// </summary>
   private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
   {
      // Nothing can be placed without an area or a factory unit, so the -1 exit comes before any
      // army or trigger is created.
      if (spawnArea == null || string.IsNullOrEmpty(strFactoryUnit))
      {
         return -1;
      }

      float factoryX = 0f;
      float factoryZ = 0f;
      string campPrefix = "UtilsCA_CAMPA_";
      string deployOption = "true";
      string spawnLoc = null;
      int loopTrigger = -1;
      int moveTrigger = -1;
      int spawnTrigger = -1;
      int spawnArmy = -1;

      // A caller-supplied army is reused; -1 means a fresh deploy army named after the current
      // camp index, e.g. UtilsCA_CAMPA_3_ARMY_DEPLOY for camp 3.
      int deployArmy = nPredefinedArmyID;
      if (deployArmy == -1)
      {
         deployArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
      }

      //the factory building the camp spawns its units from
      ObjectDef factoryDef = new ObjectDef(campPrefix + m_CurrentCampIndex + "_FACTORY");
      factoryDef.AddItem(strFactoryUnit, 1, 0f);
      factoryDef.AddToClass(cSpawnerClass);
      // Either distance check can be switched off by passing 0 or less.
      if (nEdgeDist > 0f)
      {
         Constraint edgeConstraint = new EdgeDistanceConstraint(campPrefix + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
         factoryDef.AddConstraint(edgeConstraint);
      }
      if (nClassDist > 0f)
      {
         Constraint classConstraint = new ClassDistanceConstraint(campPrefix + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
         factoryDef.AddConstraint(classConstraint);
      }
      factoryDef.PlaceInArea(playerID, spawnArea, 1);

      // The position is read back after placement because the constraints choose the spot inside
      // the area. spawnLoc is used both as the deploy point and for the factory distance check.
      RandomMap.GetUnitPosition(factoryDef.GetUnitPlacedOfPlayer(playerID), out factoryX, out factoryZ);
      spawnLoc = RandomMap.GetTriggerLocationString(factoryX, factoryZ);
      // The spawn army holds only the factory, so the spawn trigger can check that the factory is
      // still near where it was placed.
      spawnArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
      RandomMap.AddUnitsToArmy(playerID, spawnArmy, factoryDef.mID);

      if (!string.IsNullOrEmpty(strCampGrouping))
      {
         // The grouping is placed relative to the factory's actual position, shifted by offsetX
         // and offsetZ.
         UtilsAH_AddGrouping(playerID, strCampGrouping, factoryX + offsetX, factoryZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
      }

      //send the deployed army to its target
      if (!string.IsNullOrEmpty(strTargetLoc))
      {
         // With bForceArmy, a loop trigger on a fixed 19 timer re-issues the move order. Otherwise
         // loopTrigger stays -1 when passed to the move effect below.
         if (bForceArmy)
         {
            // Condition and effect calls take no trigger id, so each call attaches to the trigger
            // created just before it. The call order here is what ties them together.
            loopTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
            TriggerCondition_Timer(19f);
            TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true");
         }
         moveTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
         TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true", loopTrigger);
      }

      //spawn units while the factory stands and the attack isn't over
      spawnTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
      TriggerCondition_Timer(nSpawnInterval);
      // spawnArmy is always set by this point in this method, so the distance condition is always
      // added here.
      if (spawnArmy > -1)
      {
         TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmy, spawnLoc, "<", 10f);
      }
      if (MaintainCount > 0)
      {
         TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
      }
      if (!string.IsNullOrEmpty(strReqQuestVar))
      {
         TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
      }
      TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
      TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
      // Each firing deploys one unit into deployArmy at the factory, then fires the move trigger
      // so the new unit heads to strTargetLoc.
      TriggerEffect_ArmyDeploy(playerID, deployArmy, strDeployUnit, spawnLoc, 1, deployOption);
      if (moveTrigger > -1)
      {
         TriggerEffect_FireEvent(moveTrigger);
      }

      //delay the start of spawning
      if (nStartDelay > 0f)
      {
         // This comes before the start trigger is created, so it applies to the spawn trigger. The
         // start trigger then fires it once nStartDelay has elapsed.
         RandomMap.SetTriggerActive(false);
         CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
         TriggerCondition_Timer(nStartDelay);
         TriggerEffect_FireEvent(spawnTrigger);
      }

      // Only reached on success, so camp indices stay consecutive across both builders.
      m_CurrentCampIndex++;
      return spawnTrigger;
   }

   /// <summary>
   /// Like the area variant, but places the factory near a point within minFactoryDistance and
   /// maxFactoryDistance plus any extra constraints. The factory is optional, and the loop delay is
   /// a parameter.
   /// </summary>
   private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints, float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
   {
      float factoryX = 0f;
      float factoryZ = 0f;
      string campPrefix = "UtilsCA_CAMPL_";
      string deployOption = "true";
      string spawnLoc = null;
      int loopTrigger = -1;
      int moveTrigger = -1;
      int spawnTrigger = -1;
      int spawnArmy = -1;

      int deployArmy = nPredefinedArmyID;
      if (deployArmy == -1)
      {
         deployArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
      }

      // An empty factory unit does not end this method. Spawning then happens directly at the
      // given location.
      if (!string.IsNullOrEmpty(strFactoryUnit))
      {
         //the factory building the camp spawns its units from
         ObjectDef factoryDef = new ObjectDef(campPrefix + m_CurrentCampIndex + "_FACTORY");
         factoryDef.AddItem(strFactoryUnit, 1, 0f);
         factoryDef.SetMinDistance(minFactoryDistance);
         factoryDef.SetMaxDistance(maxFactoryDistance);
         factoryDef.AddToClass(cSpawnerClass);
         // A null list simply adds no extra constraints.
         if (factoryConstraints != null)
         {
            foreach (Constraint constraint in factoryConstraints)
            {
               factoryDef.AddConstraint(constraint);
            }
         }
         factoryDef.PlaceAtLoc(playerID, locX, locZ, 1);

         RandomMap.GetUnitPosition(factoryDef.GetUnitPlacedOfPlayer(playerID), out factoryX, out factoryZ);
         spawnLoc = RandomMap.GetTriggerLocationString(factoryX, factoryZ);
         spawnArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
         RandomMap.AddUnitsToArmy(playerID, spawnArmy, factoryDef.mID);
      }
      else
      {
         //no factory, spawn straight at the location
         factoryX = RandomMap.XFractionToMeters(locX);
         factoryZ = RandomMap.ZFractionToMeters(locZ);
         spawnLoc = RandomMap.GetTriggerLocationString(factoryX, factoryZ);
      }

      if (!string.IsNullOrEmpty(strCampGrouping))
      {
         UtilsAH_AddGrouping(playerID, strCampGrouping, factoryX + offsetX, factoryZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
      }

      //send the deployed army to its target
      if (!string.IsNullOrEmpty(strTargetLoc))
      {
         // Same as the area variant, but the loop delay is nLoopDelay instead of a fixed 19.
         if (bForceArmy)
         {
            loopTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
            TriggerCondition_Timer(nLoopDelay);
            TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true");
         }
         moveTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
         TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true", loopTrigger);
      }

      //spawn units while the factory stands and the attack isn't over
      spawnTrigger = CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
      // Fast spawners with an interval of 5 or less get trigger priority 4. An interval of 3 gets
      // it; 8 keeps the default.
      if (nSpawnInterval <= 5f)
      {
         RandomMap.SetTriggerPriority(4);
      }
      TriggerCondition_Timer(nSpawnInterval);
      if (spawnArmy > -1)
      {
         TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmy, spawnLoc, "<", 10f);
      }
      if (MaintainCount > 0)
      {
         TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
      }
      if (!string.IsNullOrEmpty(strReqQuestVar))
      {
         TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
      }
      TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
      TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
      // One unit per firing, joined to deployArmy at spawnLoc, followed by the move trigger when a
      // target was given.
      TriggerEffect_ArmyDeploy(playerID, deployArmy, strDeployUnit, spawnLoc, 1, deployOption);
      if (moveTrigger > -1)
      {
         TriggerEffect_FireEvent(moveTrigger);
      }

      //delay the start of spawning
      if (nStartDelay > 0f)
      {
         RandomMap.SetTriggerActive(false);
         CreateTrigger(campPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
         TriggerCondition_Timer(nStartDelay);
         TriggerEffect_FireEvent(spawnTrigger);
      }

      m_CurrentCampIndex++;
      return spawnTrigger;
   }

   /// <summary>
   /// Runs once. The order matters: replacements, then terrain and scenario load, then external
   /// objects, generation, visuals and post-init.
   /// </summary>
   override public void Main()
   {   
         UtilsGT_PreInit();
         SetStatusText("", 0.01f);

         string scenarioFile = VariableGet("scenarioFile", "");
         // Without a scenario file there is nothing to load, so the status is set to complete with
         // an error and Main returns before any setup.
         if (string.IsNullOrEmpty(scenarioFile)) // if not set
         {
         SetStatusText("Failed to load. Invalid scenarioFile.", 1f);
         return;
         }

         // Object replacements are registered before the terrain and scenario are loaded.
         PreInitSetup();
         GetTerrain(m_DefaultTerrain);
         InitializeFromScenario(scenarioFile);
   
         SetSkipBeautify(true);
         Class questPointClass = new Class("questTargets");
         ClassDistanceConstraint questMinDist = new ClassDistanceConstraint("quest target constraint", questPointClass, 30f);
         // The external objects and their class are kept so PostInitSetup can use both.
         ExternalObjectSet externalObjects = PlaceExternalObjects(questPointClass, 0f);

         UtilsGT_Init();         // initialize terrain gen
   
         FinishMapVisuals(); 

         PostInitSetup(questPointClass, externalObjects);
         SetStatusText("Done.", 1f);
   }//end Main (runs first, once).

      /// <summary>
      /// Returns attack waves in order, each a list of unit name and count. Civ 0 for this player
      /// picks the first set of six; any other civ gets the second set of six. For example, the
      /// third wave of the second set is 4 npc_nubian_warrior and 4 npc_nubian_archer.
      /// </summary>
      private List<List<UnitDataSet>> SetUpWaveAttacks(int playerID)
      { //the main definable set of data to be used for AI attacks:

         // Each branch builds a fresh list, so callers get a new list on every call.
         var waves = new List<List<UnitDataSet>>();

         //PlayerGreek
         if (UtilsCH_IsCivMatching(playerID, 0))
         {
            //Scout
            var wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Npc_Myc_Hoplite",4));
            waves.Add(wave);

            //Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Npc_Myc_Bowman",5));
            waves.Add(wave);

            //Archers, Hoplites
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Npc_Myc_Hoplite",4));
               wave.Add(new UnitDataSet("Npc_Myc_Bowman",4));
            waves.Add(wave);

            //Hypaspists
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Npc_Myc_Hypaspist",8));
            waves.Add(wave);

            //Cavalry, Archers, Hoplites
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Gr_Cav_Hetairoi_C",5));
               wave.Add(new UnitDataSet("Npc_Myc_Hoplite",4));
               wave.Add(new UnitDataSet("Npc_Myc_Bowman",3));
            waves.Add(wave);

            //Cavalry, Swordsmen, Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("Gr_Cav_Hetairoi_C",6));
               wave.Add(new UnitDataSet("Gr_Inf_Hypaspist",4));
               wave.Add(new UnitDataSet("Npc_Myc_Bowman",5));
            waves.Add(wave);
         }

         //Player, probably default
         else {
            //Scout
            var wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("npc_nubian_warrior",5));
            waves.Add(wave);
            
            //Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("npc_nubian_archer",6));
            waves.Add(wave);

            //Infantry, Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("npc_nubian_warrior",4));
               wave.Add(new UnitDataSet("npc_nubian_archer",4));
            waves.Add(wave);

            //Swordsmen
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("eg_inf_khopesh_c",8));
            waves.Add(wave);

            //Cavalry, Swordsmen, Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("npc_nubian_elephant",2));
               wave.Add(new UnitDataSet("npc_nubian_warrior",5));
               wave.Add(new UnitDataSet("npc_nubian_archer",3));
            waves.Add(wave);

            //Scout, Swordsmen, Archers
            wave = new List<UnitDataSet>();
               wave.Add(new UnitDataSet("npc_nubian_chief",2));
               wave.Add(new UnitDataSet("eg_inf_khopesh_c",5));
               wave.Add(new UnitDataSet("npc_nubian_archer",6));
            waves.Add(wave);
         }
         return waves;
      }

      /// <summary>
      /// Maps placeholder object names to names for the human, AI and village players. Alliance
      /// prefixes come from map variables, with defaults 1, 2 and 3.
      /// </summary>
      void PreInitSetup()
      {
         //***P01 (human)***
            string humanPrefix = string.Format("A0{0}_", RandomMap.VariableGet("HumanAlliance", 1));
            // Towers use the player's civ prefix while walls and the storehouse replacement use
            // the alliance prefix.
            string humanCivPrefix = Core_GetCivPrefix(RandomMap.GetPlayerCiv(1));

	         RandomMap.AddObjectReplacement("Ce_Bldg_LookoutTower", humanCivPrefix+"Bldg_LookoutTower");
	         RandomMap.AddObjectReplacement("Ce_WallStraight2", humanPrefix+"WallStraight2");
	         RandomMap.AddObjectReplacement("Ce_WallStraight5", humanPrefix+"WallStraight5");
	         RandomMap.AddObjectReplacement("Ce_WallConnector", humanPrefix+"WallConnector");
	         RandomMap.AddObjectReplacement("Gr_Cap_StoreHouse", humanPrefix+"Bldg_WonderFoundation");

         //***P02 (AI)***
            string aiCivPrefix = Core_GetCivPrefix(RandomMap.GetPlayerCiv(2));

            RandomMap.AddObjectReplacement("Pe_Bldg_LookoutTower", aiCivPrefix+"Bldg_LookoutTower");
            RandomMap.AddObjectReplacement("Pe_Bldg_House", aiCivPrefix+"Bldg_House");
            RandomMap.AddObjectReplacement("Pe_Bldg_Storehouse", aiCivPrefix+"Bldg_Storehouse");
            RandomMap.AddObjectReplacement("Pe_Bldg_GuardTower", aiCivPrefix+"Bldg_GuardTower");

            // An AI with civ 0 gets plain wall names with no prefix. Any other civ gets its own
            // prefixed walls.
            if (UtilsCH_IsCivMatching(2, 0))
            {
               RandomMap.AddObjectReplacement("Pe_WallStraight2", "WallStraight2");
               RandomMap.AddObjectReplacement("Pe_WallStraight5", "WallStraight5");
               RandomMap.AddObjectReplacement("Pe_WallConnector", "WallConnector");
            }
            else
            {
               RandomMap.AddObjectReplacement("Pe_WallStraight2", aiCivPrefix+"WallStraight2");
               RandomMap.AddObjectReplacement("Pe_WallStraight5", aiCivPrefix+"WallStraight5");
               RandomMap.AddObjectReplacement("Pe_WallConnector", aiCivPrefix+"WallConnector");
            }

            // The AI wonder foundation and villagers use the AI alliance prefix, e.g.
            // A02_Civ_Villager by default.
            string aiPrefix = string.Format("A0{0}_", RandomMap.VariableGet("AIAlliance", 2));
            RandomMap.AddObjectReplacement("A02_Bldg_WonderFoundation", aiPrefix+"Bldg_WonderFoundation");
            RandomMap.AddObjectReplacement("Pe_Civ_Villager", aiPrefix+"Civ_Villager");

         //***P03 (village)***
            var villagePrefix = string.Format("A0{0}_", RandomMap.VariableGet("VillageAlliance", 3));
            // Village villagers take the village alliance prefix, A03_ by default.
            RandomMap.AddObjectReplacement("Eg_Civ_Villager", villagePrefix+"Civ_Villager");
      }

      /// <summary>
      /// Called from Main between UtilsGT_Init and PostInitSetup. Its body is empty, so the call
      /// has no effect on the map.
      /// </summary>
      private void FinishMapVisuals()
      {
      }
}
