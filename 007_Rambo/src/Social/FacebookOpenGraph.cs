/*
 * Builds Facebook Open Graph stories for game events such as quests, research, unlocks, buildings,
 * levels, replays, mercenaries and tournaments. Each public Post method picks an action and object
 * type, a localized title and description, and an icon address, then hands them to
 * PostCustomStory. PostCustomStory needs a Facebook login and the publish permission before
 * passing the story to DoPostCustomStory. Init must run first, because the icon lookup uses the
 * stored asset provider and the stories use the stored default object address.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elravan.Log;
using Elravan.Locale;
using Elravan.Social;
using Elravan.Common;

namespace Rambo.Social
{
    public static class FacebookOpenGraph
    {
        public enum PostingState
        {
            FailedNoPermissionGranted,
            FailedErrorOccured,
            PostedAwaitingResponse,
            Success
        }

        /// <summary>
        /// Extra context attached to a story; when it is present, PostCustomStory may ask the user
        /// for the publish permission.
        /// </summary>
        public class ExplicitData
        {
            public UIType UI;
            public string Reason;
            public bool SkipEvent;

            public enum BattleReasonType
            {
                npc,
                player,
                revenge,
                mine,
                key,
                city
            }

            public enum UIType
            {
                win, battle_report, new_hero, fuse_hero, tournament
            }

            /// <summary>
            /// Formats all three fields for logging, e.g. UI=win, Reason=npc, SkipEvent=false gives
            /// ExplicitData(UI=win, Reason=npc, SkipEvent=False).
            /// </summary>
            public override string ToString()
            {
                return string.Format("ExplicitData(UI={0}, Reason={1}, SkipEvent={2})", UI, Reason, SkipEvent);
            }
        }

        /// <summary>
        /// Set by Init; every story except replays uses it as the object address, and replays use
        /// it as the base for their query string.
        /// </summary>
        private static string _ogObjectDefaultUrl;

        /// <summary>
        /// An icon name such as level_up becomes facebook/level_up.jpeg, which the asset provider
        /// turns into a full address.
        /// </summary>
        private const string CDN_ICON_FILENAME_TEMPLATE = "facebook/{0}.jpeg";
        private const string DEFAULT_ICON_NAME = "default";

        private static RawCdnAssetsUriProvider _assetsUriProvider;
        
        /// <summary>
        /// Facebook permission that is checked before posting and requested when it is missing.
        /// </summary>
        private const string PUBLISH_PERMISSION_ID = "publish_actions";

        /// <summary>
        /// Stores the default object address and the asset provider that icon lookup dereferences;
        /// a Post call made before this would throw inside GetCdnIconNameFromManifest.
        /// </summary>
        public static void Init(string appNamespace, string ogObjectDefaultUrl, RawCdnAssetsUriProvider assetsUriProvider)
        {
            _ogObjectDefaultUrl = ogObjectDefaultUrl;
            _assetsUriProvider = assetsUriProvider;
        }
        
        private static void PostCustomStory(
            string actionType,
            string objectType,
            string objectUrl,
            string objectTitle,
            string objectDescription,
            string objectImageUrl,
            ExplicitData explicitData = null,
            Dictionary<string, string> additionalObjectParams = null,
            Dictionary<string, string> additionalActionParams = null,
            Action<PostingState> onPostingStateChanged = null)
        {
            // Without a Facebook login the story is dropped and onPostingStateChanged is not
            // called.
            if (!SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook))
            {
                return;
            }

            // With the permission already granted, the story is posted straight away and no prompt
            // appears.
            if (SocialManager.Instance.CheckPermission(SocialPlatform.Facebook, PUBLISH_PERMISSION_ID))
            {
                DoPostCustomStory(actionType, objectType, objectUrl, objectTitle, objectDescription, objectImageUrl,
                    explicitData, additionalObjectParams, additionalActionParams, onPostingStateChanged);
            }
            else if (explicitData != null)
            {
                // The permission is requested only for stories that carry explicitData; others are
                // dropped silently when the permission is missing, with no callback.
                SocialManager.Instance.RequestPermission(SocialPlatform.Facebook, PUBLISH_PERMISSION_ID, (allowed) =>
                {
                    // The lambda captures every argument, so an accepted request posts exactly the
                    // story that triggered it.
                    if (allowed)
                    {
                        DoPostCustomStory(actionType, objectType, objectUrl, objectTitle, objectDescription, objectImageUrl,
                        explicitData, additionalObjectParams, additionalActionParams, onPostingStateChanged);
                    }
                    else
                    {
                        // A refusal is logged and reported as FailedNoPermissionGranted when a
                        // callback was given.
                        Tracer.Log("FB. User didn't allow publish_actions permission", TagType.SOCIAL);
                        if (onPostingStateChanged != null)
                        {
                            onPostingStateChanged(PostingState.FailedNoPermissionGranted);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Receives the same arguments as PostCustomStory, but only after the login and permission
        /// checks have passed.
        /// </summary>
        private static void DoPostCustomStory(
            string actionType,
            string objectType,
            string objectUrl,
            string objectTitle,
            string objectDescription,
            string objectImageUrl,
            ExplicitData explicitData = null,
            Dictionary<string, string> additionalObjectParams = null,
            Dictionary<string, string> additionalActionParams = null,
            Action<PostingState> onPostingStateChanged = null)
        {
        	//No op
        }

        /// <summary>
        /// The quest name becomes the title, and the icon daily_quest falls back to default.
        /// </summary>
        public static void PostDailyQuestStory(string dailyQuestName)
        {
            const string openGraphActionType = "complete";
            const string openGraphObjectType = "quest";
            var description = "open_graph_story_daily_quest".Localize();

            var iconName = GetCdnIconName("daily_quest", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, dailyQuestName, description, iconName);
        }

        /// <summary>
        /// The icon is chosen from the definition id, e.g. defId tank gives
        /// facebook/tank_academy_research.jpeg, and falls back to default.
        /// </summary>
        public static void PostAcademyResearchStory(string upgradeName, string defId)
        {
            const string openGraphActionType = "research";
            const string openGraphObjectType = "technology";
            var description = "open_graph_story_academy_research".Localize();

            var iconName = GetCdnIconName(defId + "_academy_research", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, upgradeName, description, iconName);
        }

        /// <summary>
        /// The description is localized with the ability name as its argument, and the ability name
        /// is also the title.
        /// </summary>
        public static void PostAbilityUnlockStory(string abilityName, string objectName, string defId)
        {
            const string openGraphActionType = "unlock";
            const string openGraphObjectType = "ability";
            string description = "open_graph_story_ability_unlock".Localize(abilityName);

            var iconName = GetCdnIconName(defId + "_ability_unlocked", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, abilityName, description, iconName);
        }

        /// <summary>
        /// The unit name both forms the title and fills the localized description; the icon is the
        /// definition id plus _unit_unlocked.
        /// </summary>
        public static void PostUnitUnlockStory(string unitName, string defId)
        {
            const string openGraphActionType = "unlock";
            const string openGraphObjectType = "new_troops";
            string description = "open_graph_story_unit_unlock".Localize(unitName);

            var iconName = GetCdnIconName(defId + "_unit_unlocked", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, unitName, description, iconName);
        }

        /// <summary>
        /// All building constructions share the item_built icon; only the title names the building.
        /// </summary>
        public static void PostConstructBuildingStory(string buildingName)
        {
            const string openGraphActionType = "construct";
            const string openGraphObjectType = "building";
            var description = "open_graph_story_construct_building".Localize();

            var iconName = GetCdnIconName("item_built", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, buildingName, description, iconName);
        }

        /// <summary>
        /// The description is localized with the building name and the new level, e.g. a name and
        /// the number 5.
        /// </summary>
        public static void PostUpgradeBuildingStory(string buildingName, int level)
        {
            const string openGraphActionType = "upgrade";
            const string openGraphObjectType = "building";
            var description = "open_graph_story_upgrade_building".Localize(buildingName, level);

            var iconName = GetCdnIconName("item_upgrade", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, buildingName, description, iconName);
        }

        /// <summary>
        /// The title is the localized headquarters name, and the level goes only into the
        /// description.
        /// </summary>
        public static void PostUpgradeHeadquartersStory(int level)
        {
            const string openGraphActionType = "upgrade";
            const string openGraphObjectType = "building";
            var description = "open_graph_story_upgrade_hq".Localize(level);

            var iconName = GetCdnIconName("hq_upgrade", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, "headquarters_name".Localize(), description, iconName);
        }

        /// <summary>
        /// The title is the localized level string built from the level number.
        /// </summary>
        public static void PostLevelUpStory(int level)
        {
            const string openGraphActionType = "reach";
            const string openGraphObjectType = "new_level";
            var description = "open_graph_story_level_up".Localize();

            var iconName = GetCdnIconName("level_up", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, "formated_level".Localize(level), description, iconName);
        }
        
        /// <summary>
        /// Builds a story that links to one battle replay, with an optional attacker name and user
        /// message; it is the only story whose object address differs from the default.
        /// </summary>
        public static void PostReplayStory(string actionName, string objectName, string title, string desc, 
                                           string iconName, string fallbackIconName,
                                           string battleId, 
                                           string attackerName, ExplicitData explicitData,
                                           string userMessage = null,
                                           Action<PostingState> onPostingStateChanged = null)
        {
            // The attacker name is sent as Base64 of its UTF-8 bytes, e.g. Bob becomes Qm9i; a
            // null or empty name omits the parameter.
            var attacker = string.IsNullOrEmpty(attackerName) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(attackerName));
            // For battleId 42 and attacker Bob this appends ?battleId=42&attacker=Qm9i to the
            // default address; without an attacker it appends only ?battleId=42.
            var url = _ogObjectDefaultUrl + string.Format("?battleId={0}{1}", battleId, (attacker != null) ? string.Format("&attacker={0}", attacker) : string.Empty);
            // Tries iconName, then fallbackIconName, then default_attack, then default; a null
            // fallbackIconName is skipped.
            var image = GetCdnIconName(iconName, fallbackIconName, "default_attack", DEFAULT_ICON_NAME);
            Dictionary<string, string> additionalObjectParams = null;
            // The message dictionary is created only when a message is given, and it is passed in
            // the additionalActionParams position of PostCustomStory.
            if (userMessage != null)
            {
                additionalObjectParams=new Dictionary<string, string>() {{"message", userMessage}};
            }
            // The caller's title is replaced by a fixed localized title, so the title argument has
            // no effect on the story.
            title = "replay_click_to_watch_title".Localize();
            PostCustomStory(actionName, objectName, url, title, desc, image, explicitData, null, additionalObjectParams, onPostingStateChanged);
        }

        /// <summary>
        /// The mercenary icon is the hero definition id plus _merc, and explicitData lets this
        /// story ask for the permission.
        /// </summary>
        public static void PostRecruitNewMercStory(string heroDefId, ExplicitData explicitData)
        {
            const string openGraphActionType = "recruit";
            const string openGraphObjectType = "new_mercenary";
            var iconName = GetCdnIconName(heroDefId + "_merc", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, "open_graph_story_new_merc_title".Localize(), "open_graph_story_new_merc_desc".Localize(), iconName, explicitData);
        }

        /// <summary>
        /// The icon is built from the hero id plus _merc in the same way as for recruiting.
        /// </summary>
        public static void PostFuseMercStory(string heroId, ExplicitData explicitData)
        {
            const string openGraphActionType = "increase";
            const string openGraphObjectType = "mercenary_rank";
            var iconName = GetCdnIconName(heroId + "_merc", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl, "open_graph_story_fuse_merc_title".Localize(), "open_graph_story_fuse_merc_desc".Localize(), iconName, explicitData);
        }

        /// <summary>
        /// No explicitData is passed, so this story is posted only when the permission is already
        /// granted.
        /// </summary>
        public static void PostTournamentStartedStory()
        {
            const string openGraphActionType = "participate_in";
            const string openGraphObjectType = "tournament";
            var iconName = GetCdnIconName("tournament_start", DEFAULT_ICON_NAME);

            PostCustomStory(openGraphActionType, openGraphObjectType, _ogObjectDefaultUrl,
                "tournament_start_og_title".Localize(), "tournament_og_desc_started".Localize(), iconName);
        }

        /// <summary>
        /// promoted selects the action, object and description, e.g. false with place 3 gives
        /// complete_tourney on tournament with the completed description localized with 3.
        /// </summary>
        public static void PostTournamentRewardStory(bool promoted, int place, ExplicitData explicitData)
        {
            var iconName = GetCdnIconName("tournament_end", DEFAULT_ICON_NAME);
            var objectName = promoted ? "new_league" : "tournament";
            var action = promoted ? "join" : "complete_tourney";

            PostCustomStory(action, objectName, _ogObjectDefaultUrl,
                "tournament_og_title".Localize(), (promoted ? "tournament_og_desc_promoted" : "tournament_og_desc_completed").Localize(place), iconName, explicitData);
        }

        private static string GetCdnIconName(string name, params string[] fallbackNames)
        {
            return GetCdnIconNameFromManifest(name, fallbackNames);
        }

        /// <summary>
        /// Returns the first address the provider resolves, checking the main name and then each
        /// fallback in order; when none resolves it returns a fixed default image address, so the
        /// result is never null.
        /// </summary>
        private static string GetCdnIconNameFromManifest(string name, params string[] fallbackNames)
        {
            var fileNameFull = string.Format(CDN_ICON_FILENAME_TEMPLATE, name);
            var uri = _assetsUriProvider.GetAssetUri(fileNameFull);
            if (uri != null)
            {
                return uri;
            }
            foreach (var fallbackName in fallbackNames)
            {
                // Null fallbacks are skipped, so callers may pass optional names directly.
                if (fallbackName == null)
                {
                    continue;
                }
                var fileNameFallback = string.Format(CDN_ICON_FILENAME_TEMPLATE, fallbackName);
                uri = _assetsUriProvider.GetAssetUri(fileNameFallback);
                if (uri != null)
                {
                    return uri;
                }
            }
            return "http://cdn.example/files/rambo/files/facebook/default.1.jpeg";
        }
    }
}
