// Stand-in for the game engine's random-map host. It runs no game: it records what the script asks
// of it, and holds the host's settings (map variables, players, external objects, map size, seed).
using System;
using System.Collections.Generic;
using System.Globalization;

public class Class
{
   public Class(string strName)
   {
   }
}

public class Area
{
   public float mX;
   public float mZ;

   public Area(string strName, float x, float z)
   {
      mX = x;
      mZ = z;
   }
}

public class Constraint
{
}

public class ClassDistanceConstraint : Constraint
{
   public ClassDistanceConstraint(string strName, Class cClass, float nDistance)
   {
   }
}

public class EdgeDistanceConstraint : Constraint
{
   public EdgeDistanceConstraint(string strName, Area aArea, float nDistance)
   {
   }
}

public abstract class RandomMap
{
   public class TriggerEntry
   {
      public string mName;
      public Dictionary<string, string> mParams = new Dictionary<string, string>();
   }

   public class Trigger
   {
      public int mID;
      public string mName;
      public bool mActive = true;
      public bool mRunImmediately;
      public bool mLoop;
      public bool mOr;
      public int mPriority;
      public List<TriggerEntry> mConditions = new List<TriggerEntry>();
      public List<TriggerEntry> mEffects = new List<TriggerEntry>();
   }

   public class Unit
   {
      public int mID;
      public int mObjectDef;
      public string mProtoUnit;
      public int mPlayer;
      public float mX;
      public float mZ;
   }

   public class Army
   {
      public int mID;
      public int mPlayer;
      public string mName;
      public List<int> mObjectDefs = new List<int>();
   }

   public class Grouping
   {
      public int mPlayer;
      public string mGrouping;
      public string mName;
      public float mX;
      public float mZ;
      public float mRotation;
   }

   public class ExternalObject
   {
      public string mProtoUnit;
      public int mPlayer;
      public float mX;
      public float mZ;
   }

   class ObjectDefItem
   {
      public string mProtoUnit;
      public int mCount;
   }

   // host settings
   public static Dictionary<string, string> MapVariables;
   public static Dictionary<int, int> PlayerCivs;
   public static Dictionary<int, bool> PlayerHuman;
   public static List<ExternalObject> ExternalObjects;
   public static float MapSizeX;
   public static float MapSizeZ;
   public static Random Rng;

   // records
   public static string StatusText;
   public static string Terrain;
   public static string ScenarioFile;
   public static bool SkipBeautify;
   public static List<KeyValuePair<string, string>> Replacements;
   public static List<Army> Armies;
   public static List<Unit> Units;
   public static List<Grouping> Groupings;
   public static List<Trigger> Triggers;
   static List<List<ObjectDefItem>> ObjectDefs;
   static Trigger CurrentTrigger;

   static RandomMap()
   {
      Reset();
   }

   public static void Reset()
   {
      MapVariables = new Dictionary<string, string>();
      PlayerCivs = new Dictionary<int, int>();
      PlayerHuman = new Dictionary<int, bool>();
      ExternalObjects = new List<ExternalObject>();
      MapSizeX = 500f;
      MapSizeZ = 500f;
      Rng = new Random(0);
      StatusText = null;
      Terrain = null;
      ScenarioFile = null;
      SkipBeautify = false;
      Replacements = new List<KeyValuePair<string, string>>();
      Armies = new List<Army>();
      Units = new List<Unit>();
      Groupings = new List<Grouping>();
      Triggers = new List<Trigger>();
      ObjectDefs = new List<List<ObjectDefItem>>();
      CurrentTrigger = null;
   }

   public abstract void Main();

   public static string VariableGet(string strName, string strDefault)
   {
      string value;
      return MapVariables.TryGetValue(strName, out value) ? value : strDefault;
   }

   public static int VariableGet(string strName, int nDefault)
   {
      int value;
      return int.TryParse(VariableGet(strName, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : nDefault;
   }

   public static int GetPlayerCiv(int playerID)
   {
      int civ;
      return PlayerCivs.TryGetValue(playerID, out civ) ? civ : 0;
   }

   public static bool IsPlayerHuman(int playerID)
   {
      bool human;
      return PlayerHuman.TryGetValue(playerID, out human) ? human : playerID == 1;
   }

   public static int GetExternalObjectCount()
   {
      return ExternalObjects.Count;
   }

   public static ExternalObject GetExternalObject(int nIndex)
   {
      return ExternalObjects[nIndex];
   }

   public static void SetStatusText(string strText, float nProgress)
   {
      StatusText = strText;
   }

   public static void GetTerrain(string strTerrain)
   {
      Terrain = strTerrain;
   }

   public static void InitializeFromScenario(string strScenarioFile)
   {
      ScenarioFile = strScenarioFile;
   }

   public static void SetSkipBeautify(bool bSkip)
   {
      SkipBeautify = bSkip;
   }

   public static void AddObjectReplacement(string strFrom, string strTo)
   {
      Replacements.Add(new KeyValuePair<string, string>(strFrom, strTo));
   }

   public static float XMetersToFraction(float x)
   {
      return x / MapSizeX;
   }

   public static float ZMetersToFraction(float z)
   {
      return z / MapSizeZ;
   }

   public static float XFractionToMeters(float x)
   {
      return x * MapSizeX;
   }

   public static float ZFractionToMeters(float z)
   {
      return z * MapSizeZ;
   }

   public static string GetTriggerLocationString(float x, float z)
   {
      return string.Format(CultureInfo.InvariantCulture, "{0},0,{1}", x, z);
   }

   public static int RandInt(int nMin, int nMax)
   {
      return Rng.Next(nMin, nMax + 1);
   }

   public static float RandFloat(float nMin, float nMax)
   {
      return nMin + (float)Rng.NextDouble() * (nMax - nMin);
   }

   // triggers
   public static int CreateTrigger(string strName)
   {
      CurrentTrigger = new Trigger { mID = Triggers.Count, mName = strName };
      CurrentTrigger.mConditions.Add(new TriggerEntry { mName = "Always" });
      Triggers.Add(CurrentTrigger);
      return CurrentTrigger.mID;
   }

   public static void SwitchToTrigger(int nTriggerID)
   {
      CurrentTrigger = Triggers[nTriggerID];
   }

   public static void SetTriggerActive(bool bActive)
   {
      CurrentTrigger.mActive = bActive;
   }

   public static void SetTriggerRunImmediately(bool bRunImmediately)
   {
      CurrentTrigger.mRunImmediately = bRunImmediately;
   }

   public static void SetTriggerOr(bool bOr)
   {
      CurrentTrigger.mOr = bOr;
   }

   public static void SetTriggerLoop(bool bLoop)
   {
      CurrentTrigger.mLoop = bLoop;
   }

   public static void SetTriggerPriority(int nPriority)
   {
      CurrentTrigger.mPriority = nPriority;
   }

   public static void RemoveTriggerCondition(string strName)
   {
      CurrentTrigger.mConditions.RemoveAll(c => c.mName == strName);
   }

   public static void AddTriggerCondition(string strName)
   {
      CurrentTrigger.mConditions.Add(new TriggerEntry { mName = strName });
   }

   public static void SetTriggerConditionParam(string strParam, object value)
   {
      CurrentTrigger.mConditions[CurrentTrigger.mConditions.Count - 1].mParams[strParam] = Convert.ToString(value, CultureInfo.InvariantCulture);
   }

   public static void AddTriggerEffect(string strName)
   {
      CurrentTrigger.mEffects.Add(new TriggerEntry { mName = strName });
   }

   public static void SetTriggerEffectParam(string strParam, object value)
   {
      CurrentTrigger.mEffects[CurrentTrigger.mEffects.Count - 1].mParams[strParam] = Convert.ToString(value, CultureInfo.InvariantCulture);
   }

   // armies
   public static int CreateArmy(int playerID, string strName)
   {
      Armies.Add(new Army { mID = Armies.Count, mPlayer = playerID, mName = strName });
      return Armies.Count - 1;
   }

   public static void AddUnitsToArmy(int playerID, int nArmyID, int nObjectDefID)
   {
      Armies[nArmyID].mObjectDefs.Add(nObjectDefID);
   }

   // object defs and placement
   public static int CreateObjectDef(string strName)
   {
      ObjectDefs.Add(new List<ObjectDefItem>());
      return ObjectDefs.Count - 1;
   }

   public static void AddObjectDefItem(int nObjectDefID, string strProtoUnit, int nCount, float nClusterDistance)
   {
      ObjectDefs[nObjectDefID].Add(new ObjectDefItem { mProtoUnit = strProtoUnit, mCount = nCount });
   }

   public static void AddObjectDefToClass(int nObjectDefID, Class cClass)
   {
   }

   public static void AddObjectDefConstraint(int nObjectDefID, Constraint cConstraint)
   {
   }

   public static void SetObjectDefMinDistance(int nObjectDefID, float nDistance)
   {
   }

   public static void SetObjectDefMaxDistance(int nObjectDefID, float nDistance)
   {
   }

   public static void PlaceObjectDefAtLoc(int nObjectDefID, int playerID, float xFraction, float zFraction, int nCount)
   {
      PlaceObjectDefAtMeters(nObjectDefID, playerID, XFractionToMeters(xFraction), ZFractionToMeters(zFraction), nCount);
   }

   public static void PlaceObjectDefInArea(int nObjectDefID, int playerID, Area aArea, int nCount)
   {
      PlaceObjectDefAtMeters(nObjectDefID, playerID, aArea.mX, aArea.mZ, nCount);
   }

   static void PlaceObjectDefAtMeters(int nObjectDefID, int playerID, float x, float z, int nCount)
   {
      for (int i = 0; i < nCount; i++)
      {
         foreach (ObjectDefItem item in ObjectDefs[nObjectDefID])
         {
            for (int j = 0; j < item.mCount; j++)
            {
               Units.Add(new Unit { mID = Units.Count, mObjectDef = nObjectDefID, mProtoUnit = item.mProtoUnit, mPlayer = playerID, mX = x, mZ = z });
            }
         }
      }
   }

   public static int GetUnitPlacedOfPlayer(int nObjectDefID, int playerID)
   {
      Unit unit = Units.Find(u => u.mObjectDef == nObjectDefID && u.mPlayer == playerID);
      return unit == null ? -1 : unit.mID;
   }

   public static void GetUnitPosition(int nUnitID, out float x, out float z)
   {
      x = Units[nUnitID].mX;
      z = Units[nUnitID].mZ;
   }

   public static void PlaceGroupingAtLoc(int playerID, string strGrouping, string strName, float xFraction, float zFraction, float nRotation)
   {
      Groupings.Add(new Grouping { mPlayer = playerID, mGrouping = strGrouping, mName = strName, mX = XFractionToMeters(xFraction), mZ = ZFractionToMeters(zFraction), mRotation = nRotation });
   }
}
