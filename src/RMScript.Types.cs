/*
 * Nested types the script builds with. ObjectDef holds an engine object-definition id taken at
 * construction, and each of its methods forwards one RandomMap call with that id. The remaining
 * classes only carry data: unit counts for waves, tech levels for upgrades, and the object defs
 * that placed external objects. The enum names the fields that TriggerEffect_ModifyProtounit can
 * change.
 */
using System.Collections.Generic;

public partial class RMScript
{
   /// <summary>
   /// An engine object definition: items placed together, each call one engine call.
   /// </summary>
   public class ObjectDef
   {
      public int mID;

      public ObjectDef(string strName)
      {
         // The constructor calls RandomMap.CreateObjectDef, so mID is valid before any method
         // below uses it.
         mID = RandomMap.CreateObjectDef(strName);
      }

      public void AddItem(string strProtoUnit, int nCount, float nClusterDistance)
      {
         RandomMap.AddObjectDefItem(mID, strProtoUnit, nCount, nClusterDistance);
      }

      public void AddToClass(Class cClass)
      {
         RandomMap.AddObjectDefToClass(mID, cClass);
      }

      public void AddConstraint(Constraint cConstraint)
      {
         RandomMap.AddObjectDefConstraint(mID, cConstraint);
      }

      public void SetMinDistance(float nDistance)
      {
         RandomMap.SetObjectDefMinDistance(mID, nDistance);
      }

      public void SetMaxDistance(float nDistance)
      {
         RandomMap.SetObjectDefMaxDistance(mID, nDistance);
      }

      /// <summary>
      /// locX and locZ are map fractions, not metres. PlaceExternalObjects converts with
      /// XMetersToFraction before calling this.
      /// </summary>
      public void PlaceAtLoc(int playerID, float locX, float locZ, int nCount)
      {
         RandomMap.PlaceObjectDefAtLoc(mID, playerID, locX, locZ, nCount);
      }

      public void PlaceInArea(int playerID, Area aArea, int nCount)
      {
         RandomMap.PlaceObjectDefInArea(mID, playerID, aArea, nCount);
      }

      public int GetUnitPlacedOfPlayer(int playerID)
      {
         return RandomMap.GetUnitPlacedOfPlayer(mID, playerID);
      }
   }

   public class Vector<T>
   {
      public T X;
      public T Z;
   }

   public class UnitDataSet
   {
      public string mProtoUnit;
      public int mCount;

      public UnitDataSet(string strProtoUnit, int nCount)
      {
         mProtoUnit = strProtoUnit;
         mCount = nCount;
      }
   }

   public class TechLevelSet
   {
      /// <summary>
      /// UtilsCH_UpgradeTech activates the age techs for ages 2 up to PlayerAge. The two levels go
      /// to the "TOW" and "WAL" tech lines.
      /// </summary>
      public int PlayerAge;
      public int TOW_TechLevel;
      public int WAL_TechLevel;
   }

   public enum ModifyProtoUnitFields
   {
      /// <summary>
      /// These names reach the engine as text through ToString in TriggerEffect_ModifyProtounit.
      /// </summary>
      Hitpoints,
      Speed,
      BuildPoints,
      TrainPoints,
      CostFood,
      CostGold,
      PopCapAddition,
      HandAttackCrush,
      HandBonusVsAbstractVillager,
      RangedAttackPierce,
      RangedBonusVsAbstractVillager,
      RangedBonusVsBuilding,
      RangedBonusVsShip
   }

   /// <summary>
   /// The object defs that placed the engine's external objects.
   /// </summary>
   public class ExternalObjectSet
   {
      /// <summary>
      /// PlaceExternalObjects fills this with one def per external object, in the engine's index
      /// order.
      /// </summary>
      public List<ObjectDef> mObjectDefs = new List<ObjectDef>();
   }

   public class TerrainData
   {
   }

   public class AnimalCollective
   {
   }

   public enum TerrainPickerRegionType
   {
   }
}
