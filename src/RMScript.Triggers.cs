public partial class RMScript
{
   /// <summary>
   /// Creates a trigger with these flags and makes it the current one. Returns its id.
   /// </summary>
   public static int CreateTrigger(string strName, bool bActive, bool bRunImmediately, bool bLoop = false)
   {
      // RandomMap.CreateTrigger makes the new trigger the current one. The three setters below and
      // every AddCondition or AddEffect that follows apply to it until the next CreateTrigger. The
      // returned id is what Fire Event and Army Move take to refer to this trigger.
      int triggerID = RandomMap.CreateTrigger(strName);
      RandomMap.SetTriggerActive(bActive);
      RandomMap.SetTriggerRunImmediately(bRunImmediately);
      RandomMap.SetTriggerLoop(bLoop);
      return triggerID;
   }

   //adds a condition to the current trigger, params given as name, value pairs
   private static void AddCondition(string strName, params object[] cParams)
   {
      // The condition is added before its params, because SetTriggerConditionParam writes into the
      // last condition added. Adding another condition first would put the params on the wrong
      // entry.
      RandomMap.AddTriggerCondition(strName);
      // cParams alternates name and value: ("Seconds", 5f) is one param. An odd-length list throws
      // on cParams[i + 1]. A non-string in a name slot throws InvalidCastException.
      for (int i = 0; i < cParams.Length; i += 2)
      {
         RandomMap.SetTriggerConditionParam((string)cParams[i], cParams[i + 1]);
      }
   }

   //adds an effect to the current trigger, params given as name, value pairs
   private static void AddEffect(string strName, params object[] cParams)
   {
      // Same order rule as AddCondition: the effect is added first, then SetTriggerEffectParam
      // fills the last effect added.
      RandomMap.AddTriggerEffect(strName);
      for (int i = 0; i < cParams.Length; i += 2)
      {
         RandomMap.SetTriggerEffectParam((string)cParams[i], cParams[i + 1]);
      }
   }

   /// <summary>
   /// With a looping trigger, UtilsCT_CreateRecruitBuildingAndTriggers uses this timer as the time
   /// between units. In the other helpers shown it is a start delay.
   /// </summary>
   public static void TriggerCondition_Timer(float nSeconds)
   {
      AddCondition("Timer", "Seconds", nSeconds);
   }

   public static void TriggerCondition_ArmyDistanceToPoint(int playerID, int nArmyID, string strLocation, string strOperator, float nDistance)
   {
      // strOperator is stored as text, for example "<". UtilsWA_SpawnWave uses "<" with 10 so the
      // next move step starts once the army is near the previous point.
      AddCondition("Army Distance To Point", "PlayerID", playerID, "ArmyID", nArmyID, "Location", strLocation, "Operator", strOperator, "Distance", nDistance);
   }

   public static void TriggerCondition_PlayerUnitCount(int playerID, string strProtoUnit, string strOperator, int nCount)
   {
      // The operator is stored as given, so "==" appears in the recorded entry as "Operator===".
      AddCondition("Player Unit Count", "PlayerID", playerID, "ProtoUnit", strProtoUnit, "Operator", strOperator, "Count", nCount);
   }

   public static void TriggerCondition_PlayerUnitCountCoop(int playerID, int coopPlayerID, string strProtoUnit, string strOperator, int nCount)
   {
      AddCondition("Player Unit Count Coop", "PlayerID", playerID, "CoopPlayerID", coopPlayerID, "ProtoUnit", strProtoUnit, "Operator", strOperator, "Count", nCount);
   }

   public static void TriggerCondition_PlayerUnitInRange(int playerID, string strProtoUnit, string strLocation, float nRange)
   {
      // strLocation is an "x,0,z" string in metres, as built by
      // RandomMap.GetTriggerLocationString.
      AddCondition("Player Unit In Range", "PlayerID", playerID, "ProtoUnit", strProtoUnit, "Location", strLocation, "Range", nRange);
   }

   public static void TriggerCondition_PlayerPopulation(int playerID, string strOperator, int nCount)
   {
      AddCondition("Player Population", "PlayerID", playerID, "Operator", strOperator, "Count", nCount);
   }

   public static void TriggerCondition_QuestVarCheck(string strQuestVar, string strOperator, int nValue)
   {
      // Quest variables tie triggers together: one trigger sets a variable with
      // TriggerEffect_QuestVarSet, and others wait on it with this check.
      AddCondition("Quest Var Check", "QuestVar", strQuestVar, "Operator", strOperator, "Value", nValue);
   }

   public static void TriggerEffect_AIFunc(int playerID, string strFunction, int nValue)
   {
      AddEffect("AI Func", "PlayerID", playerID, "Function", strFunction, "Value", nValue);
   }

   public static void TriggerEffect_ArmyDeploy(int playerID, int nArmyID, string strProtoUnit, string strLocation, int nCount, string strOption)
   {
      // strOption is passed on as text. The wave code passes "true".
      AddEffect("Army Deploy", "PlayerID", playerID, "ArmyID", nArmyID, "ProtoUnit", strProtoUnit, "Location", strLocation, "Count", nCount, "Option", strOption);
   }

   /// <summary>
   /// Moves the army to strLocation. When nLinkedTrigger is a trigger id, the move also activates
   /// that trigger.
   /// </summary>
   public static void TriggerEffect_ArmyMove(int playerID, int nArmyID, string strLocation, string strOption, int nLinkedTrigger = -1)
   {
      // LinkedTrigger is stored even when it is -1, so every Army Move carries it. -1 is what ends
      // a chain of moves. UtilsWA_SpawnWave builds its step triggers inactive and passes each
      // one's id here.
      AddEffect("Army Move", "PlayerID", playerID, "ArmyID", nArmyID, "Location", strLocation, "Option", strOption, "LinkedTrigger", nLinkedTrigger);
   }

   public static void TriggerEffect_FireEvent(int nTriggerID)
   {
      // nTriggerID is an id returned by CreateTrigger, and it can be a trigger created inactive.
      AddEffect("Fire Event", "TriggerID", nTriggerID);
   }

   public static void TriggerEffect_FlareMinimap(int playerID, float nDuration, string strLocation, string strOption)
   {
      AddEffect("Flare Minimap", "PlayerID", playerID, "Duration", nDuration, "Location", strLocation, "Option", strOption);
   }

   public static void TriggerEffect_ForbidAllUnits(int playerID)
   {
      AddEffect("Forbid All Units", "PlayerID", playerID);
   }

   public static void TriggerEffect_ModifyProtounit(int playerID, string strProtoUnit, ModifyProtoUnitFields cField, float nDelta)
   {
      // ToString gives the enum member's name, so ModifyProtoUnitFields.BuildPoints is sent as
      // "BuildPoints". Renaming a member changes the field name that gets sent.
      AddEffect("Modify Protounit", "PlayerID", playerID, "ProtoUnit", strProtoUnit, "Field", cField.ToString(), "Delta", nDelta);
   }

   public static void TriggerEffect_PlayerSetAge(int playerID, int nAge)
   {
      AddEffect("Player Set Age", "PlayerID", playerID, "Age", nAge);
   }

   public static void TriggerEffect_QuestObjectiveComplete(int nQuestID, string strObjective)
   {
      AddEffect("Quest Objective Complete", "QuestID", nQuestID, "Objective", strObjective);
   }

   public static void TriggerEffect_QuestObjectiveFail(int nQuestID, string strObjective)
   {
      AddEffect("Quest Objective Fail", "QuestID", nQuestID, "Objective", strObjective);
   }

   public static void TriggerEffect_QuestVarSet(string strQuestVar, int nValue)
   {
      AddEffect("Quest Var Set", "QuestVar", strQuestVar, "Value", nValue);
   }

   public static void TriggerEffect_SetTechStatus(int playerID, int nTechID, int nStatus)
   {
      // nStatus is a number. UtilsCH_UpgradeTech passes m_TechStatusActive here for each age tech
      // it turns on.
      AddEffect("Set Tech Status", "PlayerID", playerID, "TechID", nTechID, "Status", nStatus);
   }

   public static void TriggerEffect_SetTechLineLevel(int playerID, string strTechLine, int nLevel)
   {
      // UtilsCH_UpgradeTech calls this with the line names "TOW" and "WAL".
      AddEffect("Set Tech Line Level", "PlayerID", playerID, "TechLine", strTechLine, "Level", nLevel);
   }

   public static void TriggerEffect_ShowProtip(string strProtip)
   {
      AddEffect("Show Protip", "Protip", strProtip);
   }

   public static void TriggerEffect_UnforbidAndEnableUnit(int playerID, string strProtoUnit)
   {
      AddEffect("Unforbid And Enable Unit", "PlayerID", playerID, "ProtoUnit", strProtoUnit);
   }

   public static void TriggerEffect_UnitCreate(int playerID, string strProtoUnit, string strLocation)
   {
      // strLocation uses the same "x,0,z" metre format as the conditions, so a recruit trigger can
      // create units at the building it checks.
      AddEffect("Unit Create", "PlayerID", playerID, "ProtoUnit", strProtoUnit, "Location", strLocation);
   }
}
