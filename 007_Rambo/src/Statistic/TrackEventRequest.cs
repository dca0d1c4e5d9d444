using System;
using System.Collections.Generic;
using DeltaDNA;
using Elravan.Native.DeviceInfo;
using Rambo.SharedLogic;
using UnityEngine;
using evtedor.modules.analytics;

namespace Rambo.Statistic
{
    [StatisticsRequestClass("track_event")]
    public class TrackEventRequest : BaseTrackingEvent
    {
        public string Platform { get; set; }
        public string Social { get; set; }
        public int EventId { get; set; }
        public long LoggedAt { get; set; }
        public long ClientTimestamp { get; set; }
        public string Timezone { get; set; }
        public string AppUserId { get; set; }
        public string SocialId { get; set; }
        public string ClientVersion { get; set; }
        public bool IsTester { get; set; }
        public int UserRating { get; set; }
        public int UserLevel { get; set; }
        public string Country { get; set; }
        public string ContentVersion { get; set; }
        public int RealsAmt { get; set; }
        public int ProductAmt { get; set; }
        public int ProductAmtMax { get; set; }
        public int BucksAmt { get; set; }
        public int BucksAmtMax { get; set; }
        public int StoneAmt { get; set; }
        public int StoneAmtMax { get; set; }
        public int WoodAmt { get; set; }
        public int WoodAmtMax { get; set; }
        public int IronAmt { get; set; }
        public int IronAmtMax { get; set; }
        public string PlatformOsVersion { get; set; }
        public string ReferrerType { get; set; }
        public string ReferrerCampaign { get; set; }
        public string ReferrerSource { get; set; }
        public long SessionNum { get; set; }
        public int ScreenHeight { get; set; }
        public int ScreenWidth { get; set; }
        public long RegDate { get; set; }
        public int RealBuyCount { get; set; }
        public string DeviceModel { get; set; }
        public string PlatformId { get; set; }
        public int RealSpent { get; set; }
        public string ServerVersion { get; set; }
        public int HqLevel { get; set; }
        public string League { get; set; }
        public string AbCode { get; set; }
        public string AbGroup { get; set; }
        public string ClanId { get; set; }
        public string ClanRole { get; set; }
        public int ClanLevel { get; set; }
        public string CustomSessionID { get; set; }
        public int Revenue { get; set; }

        /// <summary>
        /// Lower-cased property names that AddAllParameters never forwards as event parameters.
        /// Lookups compare against prop.Name.ToLower(), so every entry must be all lower case or it
        /// will never match.
        /// </summary>
        protected static HashSet<string> DDNA_IGNORE_PARAMS = new HashSet<string>
        {
            "distinctid",
            "platform",
            "social",
            "eventid",
            "loggedat",
            "clienttimestamp",
            "timezone",
            "appuserid",
            "socialid",
            "country",
            "contentversion",
            "platformosversion",
            "referrertype",
            "referrercampaign",
            "referrersource",
            "sessionnum",
            "screenheight",
            "screenwidth",
            "regdate",
            "realbuycount",
            "devicemodel",
            "platfromid",
            "realspent",
            "requestid",
            "appid",
            "debug",
            "platformid",
            "serverversion",
            "abcode",
            "abgroup",
        };

        /// <summary>
        /// Override this method in order to say if the event perform validation.
        /// If the method return `false` the event won't send to server
        /// </summary>
        /// <param name="logic">Shared logic.</param>
        /// <returns>`True` if the event will send.</returns>
        public virtual bool MaySend(ISharedLogic logic)
        {
            return true;
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        /// <param name="deviceInfo">Device info.</param>
        public virtual void FillData(IDeviceInfoProvider deviceInfo)
        {
        }

        /// <summary>
        /// The analytics event name is the event id from the type's attribute, with its first
        /// letter lower-cased.
        /// </summary>
        public virtual string DDnaEventName()
        {
            return ToLowerFirstLetter(StatisticsEventTypeAttribute.GetEventId(GetType()).ToString());
        }

        /// <summary>
        /// Add DeltaDNA parameters using the default to lower first letter naming rule
        /// for property names
        /// </summary>
        /// <param name="gameEvent">DDna event.</param>
        /// <param name="logic">Shared logic.</param>
        public virtual void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic)
        {
            AddAllParameters(gameEvent);
        }

        /// <summary>
        /// Adds one to the level returned for the player's experience. A player with no experience
        /// value is treated as having zero.
        /// </summary>
        public int GetUserLevel(ISharedLogic logic)
        {
            int exp = 0;
            if(logic.Data.self.player.exp.HasValue)
            {
                exp = logic.Data.self.player.exp.Value;
                
            }
            return logic.Queries.GetLevel(exp) + 1;
        }

        /// <summary>
        /// Forwards every public property, including those declared in subclasses, as a parameter
        /// named with its first letter lower-cased. Base-ignore and additionIgnore entries are
        /// compared in lower case and skipped, as are properties whose value is null.
        /// </summary>
        protected void AddAllParameters(GameEvent gameEvent, HashSet<string> additionIgnore = null)
        {
            var properties = GetType().GetProperties();
            foreach (var prop in properties)
            {
                if (!DDNA_IGNORE_PARAMS.Contains(prop.Name.ToLower()))
                {
                    if(additionIgnore != null && additionIgnore.Contains(prop.Name.ToLower()))
                    {
                        continue;
                    }
                    // Value-type properties such as int and bool are boxed and never null, so they
                    // are always sent unless ignored. Only null reference values are skipped.
                    var value = prop.GetValue(this, null);
                    if(value != null)
                    {
                        gameEvent.AddParam(ToLowerFirstLetter(prop.Name), prop.GetValue(this, null));
                    }
                }
            }
        }

        /// <summary>
        /// Add rambo.modules.analytics DnaEvent
        /// </summary>
        /// <param name="gameEvent">DDna event.</param>
        /// <param name="logic">Shared logic.</param>
        public virtual void AddDDnaParams(DnaEvent gameEvent, ISharedLogic logic)
        {
            AddAllParameters(gameEvent);
        }

        /// <summary>
        /// Same filtering and naming as the GameEvent overload. Any change to one should be
        /// mirrored in the other so both analytics paths send the same parameters.
        /// </summary>
        protected void AddAllParameters(DnaEvent gameEvent, HashSet<string> additionIgnore = null)
        {
            var properties = GetType().GetProperties();
            foreach (var prop in properties)
            {
                if (!DDNA_IGNORE_PARAMS.Contains(prop.Name.ToLower()))
                {
                    if(additionIgnore != null && additionIgnore.Contains(prop.Name.ToLower()))
                    {
                        continue;
                    }
                    var value = prop.GetValue(this, null);
                    if(value != null)
                    {
                        gameEvent.AddParam(ToLowerFirstLetter(prop.Name), prop.GetValue(this, null));
                    }
                }
            }
        }

        /// <summary>
        /// Throws on an empty string because of the [0] index. Only the first character is lowered,
        /// so "HqLevel" becomes "hqLevel".
        /// </summary>
        protected static string ToLowerFirstLetter(string text)
        {
            return text.ToLower()[0] + text.Substring(1);
        }
    }
}
