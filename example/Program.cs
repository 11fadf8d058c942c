// The host's part: reads key=value arguments into the engine stand-in, runs the script once and
// prints what the engine recorded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// Main: resets RandomMap first, so its static settings and record lists start empty and Rng starts
/// from seed 0. It then applies every argument before the script runs, because the script reads
/// these settings from inside its own Main.
/// </summary>
static class Program
{
   static void Main(string[] args)
   {
      RandomMap.Reset();
      foreach (string arg in args)
      {
         // A count of 2 keeps any later '=' in the value, so "name=a=b" gives key "name" and value
         // "a=b". An argument with no '=' gets an empty value.
         string[] keyValue = arg.Split('=', 2);
         string key = keyValue[0];
         string value = keyValue.Length > 1 ? keyValue[1] : "";
         // "civ3=2" gives Substring(3) = "3", so PlayerCivs[3] = 2. A key such as "civic" fails
         // the TryParse and falls through to the map variables. A value that is not a number makes
         // int.Parse throw.
         if (key.StartsWith("civ") && int.TryParse(key.Substring(3), out int civPlayer))
         {
            RandomMap.PlayerCivs[civPlayer] = int.Parse(value);
         }
         else if (key.StartsWith("human") && int.TryParse(key.Substring(5), out int humanPlayer))
         {
            // Only the exact value "1" marks the player human. Any other value stores false.
            RandomMap.PlayerHuman[humanPlayer] = value == "1";
         }
         else if (key == "object")
         {
            // The value is "protoUnit,player,x,z", for example "object=Qst_SpawnPoint2,1,95,100".
            // Fewer than four parts throws. The x and z values are metres and need '.' as the
            // decimal point.
            string[] parts = value.Split(',');
            RandomMap.ExternalObjects.Add(new RandomMap.ExternalObject { mProtoUnit = parts[0], mPlayer = int.Parse(parts[1]), mX = Number(parts[2]), mZ = Number(parts[3]) });
         }
         else if (key == "seed")
         {
            // A later seed argument replaces an earlier one, and the same seed repeats the same
            // random choices.
            RandomMap.Rng = new Random(int.Parse(value));
         }
         else
         {
            // Every other key, such as "PlayerLevel=33", becomes a map variable, and the last
            // value given wins.
            RandomMap.MapVariables[key] = value;
         }
      }

      new RMScript().Main();

      Console.WriteLine("Status: " + RandomMap.StatusText);
      Console.WriteLine("Scenario: " + RandomMap.ScenarioFile + ", terrain: " + RandomMap.Terrain + ", skip beautify: " + RandomMap.SkipBeautify);
      foreach (KeyValuePair<string, string> replacement in RandomMap.Replacements)
      {
         Console.WriteLine("Replace " + replacement.Key + " -> " + replacement.Value);
      }
      foreach (RandomMap.Unit unit in RandomMap.Units)
      {
         // "0.##" keeps at most two decimals, so 83.456 prints as "83.46".
         Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Unit {0} {1} player {2} at {3:0.##},{4:0.##}", unit.mID, unit.mProtoUnit, unit.mPlayer, unit.mX, unit.mZ));
      }
      foreach (RandomMap.Army army in RandomMap.Armies)
      {
         Console.WriteLine("Army " + army.mID + " \"" + army.mName + "\" player " + army.mPlayer + " object defs [" + string.Join(",", army.mObjectDefs) + "]");
      }
      foreach (RandomMap.Trigger trigger in RandomMap.Triggers)
      {
         Console.WriteLine("Trigger " + trigger.mID + " \"" + trigger.mName + "\" active=" + trigger.mActive + " runImmediately=" + trigger.mRunImmediately
            + " loop=" + trigger.mLoop + " or=" + trigger.mOr + " priority=" + trigger.mPriority);
         Print("condition", trigger.mConditions);
         Print("effect", trigger.mEffects);
      }
   }

   static float Number(string strValue)
   {
      return float.Parse(strValue, CultureInfo.InvariantCulture);
   }

   static void Print(string strKind, List<RandomMap.TriggerEntry> entries)
   {
      foreach (RandomMap.TriggerEntry entry in entries)
      {
         // Each entry prints indented, for example "   condition Timer Seconds=5".
         Console.WriteLine("   " + strKind + " " + entry.mName + string.Concat(entry.mParams.Select(p => " " + p.Key + "=" + p.Value)));
      }
   }
}
