/*
 * Turns a JSON text into a dictionary and keeps the campaign and media source strings and whether
 * an "af_dp" key exists. Equality and hashing both use the raw JSON text, so instances parsed from
 * identical text are equal.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

 public class AppsflyerConversionData
 {
   
   private AppsflyerConversionData(IDictionary<string, object> data, string originalJson)
   {
    
     OriginalJson = originalJson;

     if (data.ContainsKey("campaign"))
     {
       // A value that is not a string gives null here, which IsEmpty treats as absent.
       Campaign = data["campaign"] as string; 
       
       Debug.Log("Contain campaign : " + Campaign);
     }
     
     if (data.ContainsKey("media_source"))
     {
       Source = data["media_source"] as string;
       
       Debug.Log("Contain media_source : " + Source);
     }

     // Only the key's presence counts; its value is ignored.
     RewardUsed = data.ContainsKey("af_dp");
   }

   public string Campaign { get; private set; }

   public string Source { get; private set; }

   public bool IsEmpty
   {
     get { return string.IsNullOrEmpty(Campaign) && string.IsNullOrEmpty(Source); }
   }
   
   
   public bool RewardUsed { get; private set; }

   public string OriginalJson { get; private set; }

   public static AppsflyerConversionData Parse(string text)
   {
     if (!string.IsNullOrEmpty(text))
     {
       var data = JsonReader.Deserialize<Dictionary<string, object>>(text);
       if (data != null)
       {
         return new AppsflyerConversionData(data, text);
       }
     }

     // Reached for null or empty text, or when deserialization returns null.
     Debug.LogError("data null");
   
     return null;
   }

   protected bool Equals(AppsflyerConversionData other)
   {
     return string.Equals(OriginalJson, other.OriginalJson);
   }

   public override bool Equals(object obj)
   {
     var conversionData = obj as AppsflyerConversionData;
     return conversionData != null && Equals(conversionData);
   }

   public override int GetHashCode()
   {
     // Hashes the same text Equals compares.
     return OriginalJson != null ? OriginalJson.GetHashCode() : 0;
   }

 }
