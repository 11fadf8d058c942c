using System;
using System.Collections.Generic;

public partial class RMScript
{
   //civ prefixes by civ number, and each civ's first stable cavalry line beside them
   private string[] m_CivPrefixes = new string[6] { "Gr_", "Eg_", "Ce_", "Pe_", "Ba_", "No_" };
   private string[] m_CivCavalryLines = new string[6] { "Cav_Hetairoi", "Cav_NomadCav", "Cav_Horseman", "Cav_Cataphract", "Cav_Chariot", "Cav_Raider" };
   private int m_CurrentWaveIndex = 1001;
   private int _gtCurrentPlayerTier;

   private string Core_GetCivPrefix(int nCiv)
   {
      return m_CivPrefixes[nCiv];
   }

   private bool UtilsCH_IsCivMatching(int playerID, int nCiv)
   {
      return RandomMap.GetPlayerCiv(playerID) == nCiv;
   }

   private string UtilsCH_GetPlayerCivUnitBySuffix(int playerID, string strSuffix)
   {
      return Core_GetCivPrefix(RandomMap.GetPlayerCiv(playerID)) + strSuffix;
   }

   private string UtilsCH_GetScout(int playerID)
   {
      return UtilsCH_GetPlayerCivUnitBySuffix(playerID, "Cav_Scout");
   }

   /// <summary>
   /// The civ's first stable cavalry, its quality picked from nMinQuality..nMaxQuality
   /// (0 C, 1 U, 2 R, 3 E).
   /// </summary>
   private string UtilsCH_GetCivUnitBuiltBy_CAV01(int playerID, int nMinQuality, int nMaxQuality)
   {
      int civ = RandomMap.GetPlayerCiv(playerID);
      return Core_GetCivPrefix(civ) + m_CivCavalryLines[civ] + "_" + "CURE"[RandomMap.RandInt(nMinQuality, nMaxQuality)];
   }

   private void UtilsCH_ForbidAllUnits(int playerID)
   {
      CreateTrigger("UtilsCH_FORBID_" + m_CurrentCHTriggerIndex, true, true);
      TriggerEffect_ForbidAllUnits(playerID);
      m_CurrentCHTriggerIndex++;
   }

   /// <summary>
   /// Makes the player's age techs up to techLevels.PlayerAge active and raises its tower and wall
   /// lines, at once or after nDelay seconds.
   /// </summary>
   private void UtilsCH_UpgradeTech(int playerID, TechLevelSet techLevels, float nDelay)
   {
      CreateTrigger("UtilsCH_TECH_" + m_CurrentCHTriggerIndex, true, nDelay <= 0f);
      if (nDelay > 0f)
      {
         TriggerCondition_Timer(nDelay);
      }
      int civ = RandomMap.GetPlayerCiv(playerID);
      for (int age = 2; age <= techLevels.PlayerAge; age++)
      {
         if (m_TechData_Age[civ, age - 2] != -1)
         {
            TriggerEffect_SetTechStatus(playerID, m_TechData_Age[civ, age - 2], m_TechStatusActive);
         }
      }
      TriggerEffect_SetTechLineLevel(playerID, "TOW", techLevels.TOW_TechLevel);
      TriggerEffect_SetTechLineLevel(playerID, "WAL", techLevels.WAL_TechLevel);
      m_CurrentCHTriggerIndex++;
   }

   /// <summary>
   /// Places strBuilding for the player; while the player's strHeroUnit stands within nRecruitRange
   /// metres of it, one strUnit comes out every nTrainTime seconds, up to nMaxCount of them.
   /// </summary>
   private void UtilsCT_CreateRecruitBuildingAndTriggers(string strName, int playerID, float nRecruitRange, string strHeroUnit, float locX, float locZ, string strBuilding, string strUnit, float nTrainTime, int nMaxCount)
   {
      ObjectDef buildingDef = new ObjectDef(strName + "_" + m_CurrentCTTriggerIndex);
      buildingDef.AddItem(strBuilding, 1, 0f);
      buildingDef.PlaceAtLoc(playerID, locX, locZ, 1);
      string buildingLoc = RandomMap.GetTriggerLocationString(RandomMap.XFractionToMeters(locX), RandomMap.ZFractionToMeters(locZ));

      CreateTrigger(strName + "_RECRUIT_" + m_CurrentCTTriggerIndex, true, false, true);
      TriggerCondition_Timer(nTrainTime);
      TriggerCondition_PlayerUnitInRange(playerID, strHeroUnit, buildingLoc, nRecruitRange);
      TriggerCondition_PlayerUnitCount(playerID, strUnit, "<", nMaxCount);
      TriggerEffect_UnitCreate(playerID, strUnit, buildingLoc);
      m_CurrentCTTriggerIndex++;
   }

   /// <summary>
   /// A camp at a location with no force army, grouping or factory constraints and a new deploy
   /// army. Returns its spawn trigger.
   /// </summary>
   public int UtilsCA_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, float locX, float locZ, string strReqQuestVar, int MaintainCount)
   {
      return Core_MakeCampAtLoc(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, locX, locZ, "", 0f, 0f, false, strReqQuestVar, MaintainCount, null, 0f, 0f, 0f, -1);
   }

   /// <summary>
   /// A camp whose factory stands in spawnArea, with no force army, grouping or distances and a new
   /// deploy army. Returns its spawn trigger, or -1 without an area or factory.
   /// </summary>
   public int UtilsCA_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, Class cSpawnerClass, Area spawnArea, string strReqQuestVar, int MaintainCount)
   {
      return Core_MakeCampInArea(playerID, strFactoryUnit, strDeployUnit, nStartDelay, nSpawnInterval, strTargetLoc, false, cSpawnerClass, spawnArea, 0f, 0f, "", 0f, 0f, false, strReqQuestVar, MaintainCount, -1);
   }

   private void UtilsAH_AddGrouping(int playerID, string strGrouping, float x, float z, string strPrefix, int nIndex, bool bRotate)
   {
      float rotation = bRotate ? RandomMap.RandFloat(0f, 360f) : 0f;
      RandomMap.PlaceGroupingAtLoc(playerID, strGrouping, strPrefix + nIndex + "_GROUPING", RandomMap.XMetersToFraction(x), RandomMap.ZMetersToFraction(z), rotation);
   }

   /// <summary>
   /// Returns a trigger that, after Delay (plus up to RandomDelay) seconds, deploys the units times
   /// Multiplier into a new army at one of the Direction points and walks it along StartPosition.
   /// Callers add their conditions to it.
   /// </summary>
   private int UtilsWA_SpawnWave(float Delay, int PlayerID, List<UnitDataSet> Units, int Multiplier = 1, float RandomDelay = 0f, List<string> Direction = null, List<string> StartPosition = null)
   {
      string wavePrefix = "UtilsWA_WAVE_" + m_CurrentWaveIndex;
      int waveArmy = RandomMap.CreateArmy(PlayerID, wavePrefix + "_ARMY");
      m_CurrentWaveIndex++;

      //one trigger per later point sends the army on once it reaches the point before; built from
      //the last point back, so each move can activate the next step
      int nextTrigger = -1;
      for (int i = StartPosition.Count - 1; i > 0; i--)
      {
         int stepTrigger = CreateTrigger(wavePrefix + "_MOVE_" + i, false, false);
         TriggerCondition_ArmyDistanceToPoint(PlayerID, waveArmy, StartPosition[i - 1], "<", 10f);
         TriggerEffect_ArmyMove(PlayerID, waveArmy, StartPosition[i], "true", nextTrigger);
         nextTrigger = stepTrigger;
      }

      int spawnTrigger = CreateTrigger(wavePrefix + "_SPAWN", true, false);
      float waitTime = Delay + RandomMap.RandFloat(0f, RandomDelay);
      if (waitTime > 0f)
      {
         TriggerCondition_Timer(waitTime);
      }
      string spawnLoc = Direction[RandomMap.RandInt(0, Direction.Count - 1)];
      foreach (UnitDataSet unitData in Units)
      {
         TriggerEffect_ArmyDeploy(PlayerID, waveArmy, unitData.mProtoUnit, spawnLoc, unitData.mCount * Multiplier, "true");
      }
      TriggerEffect_ArmyMove(PlayerID, waveArmy, StartPosition[0], "true", nextTrigger);
      return spawnTrigger;
   }

   /// <summary>
   /// Returns 0..nCount-1 in a random order.
   /// </summary>
   private List<int> GenerateRandomAttackIndexList(int nCount)
   {
      List<int> indexList = new List<int>();
      for (int i = 0; i < nCount; i++)
      {
         indexList.Insert(RandomMap.RandInt(0, i), i);
      }
      return indexList;
   }

   /// <summary>
   /// Places each of the engine's external objects for its player at its spot, in cClass.
   /// </summary>
   private ExternalObjectSet PlaceExternalObjects(Class cClass, float nMinDistance)
   {
      ExternalObjectSet objectSet = new ExternalObjectSet();
      for (int i = 0; i < RandomMap.GetExternalObjectCount(); i++)
      {
         ExternalObject externalObject = RandomMap.GetExternalObject(i);
         ObjectDef objectDef = new ObjectDef("External object " + m_CurrentObjectIndex);
         m_CurrentObjectIndex++;
         objectDef.AddItem(externalObject.mProtoUnit, 1, 0f);
         objectDef.AddToClass(cClass);
         objectDef.SetMinDistance(nMinDistance);
         objectDef.PlaceAtLoc(externalObject.mPlayer, RandomMap.XMetersToFraction(externalObject.mX), RandomMap.ZMetersToFraction(externalObject.mZ), 1);
         objectSet.mObjectDefs.Add(objectDef);
      }
      return objectSet;
   }

   /// <summary>
   /// The player tier from map variable "PlayerLevel", held within the starting and max levels.
   /// </summary>
   private void UtilsGT_PreInit()
   {
      int playerLevel = Math.Clamp(RandomMap.VariableGet("PlayerLevel", _gtStartingPlayerLevel), _gtStartingPlayerLevel, _gtMaxPlayerLevel);
      _gtCurrentPlayerTier = (playerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier;
   }

   private void UtilsGT_Init()
   {
      CreateTrigger("UtilsGT_Init", true, true);
      TriggerEffect_QuestVarSet(_gtPlayerTier, _gtCurrentPlayerTier);
   }
}
