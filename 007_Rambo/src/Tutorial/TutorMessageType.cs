/*
 * Turns a tutorial message type name into an object that shows and hides a message through the NPC
 * dialog manager. Create picks the dialog or speech variant. Each variant reads optional settings
 * from the substage's AdditionalInfo by the protected keys and falls back to defaults.
 */
using System;
using Elravan;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Tutorial;

namespace Rambo.Tutorial
{
    public abstract class TutorMessageType
    {
        public enum Type
        {
            Dialog,
            Speech
        }

        /// <summary>
        /// Keys looked up in TutorialSubStage.AdditionalInfo; values are strings and are parsed
        /// where a number or enum is needed.
        /// </summary>
        protected const string _npcIdKey = "npcId";
        protected const string _npcPositionKey = "npcPosition";
        protected const string _messageTypeKey = "messageType";
        protected const string _messageTypeUnitKey = "MessageTypeUnit";
        protected const string _messageTypeActionKey = "MessageTypeAction";

        protected const string _animNameKey = "animName";
        protected const string _animDurationKey = "animDuration";
        protected const string _animCrossFadeKey = "animCrossFade";

        public abstract void Show(LocalizedString message, NpcDialogManager dialogManager, TutorialSubStage subStage);

        public abstract void Close(NpcDialogManager dialogManager);

        public static TutorMessageType Create(string typeValue)
        {
            // Parsing ignores case, so "speech" and "SPEECH" both work. A name outside the enum
            // makes Enum.Parse throw, and a numeric string such as "5" parses to an undefined
            // value that reaches the default branch.
            var type = (TutorMessageType.Type) Enum.Parse(typeof(TutorMessageType.Type), typeValue, true);

            switch (type)
            {
                case Type.Dialog:
                    return new DialogTutorMessageType();

                case Type.Speech:
                    return new SpeechTutorMessageType();
                
                default:
                    throw new Exception("Unknown TutorMessageType: " + type);
            }
        }

        private class DialogTutorMessageType : TutorMessageType
        {
            public override void Close(NpcDialogManager dialogManager)
            {
                dialogManager.HideDialog();
            }

            public override void Show(LocalizedString message, NpcDialogManager dialogManager, TutorialSubStage subStage)
            {
                // ShortMsg is used unless the substage names another dialog type, which is parsed
                // without regard to case.
                var type = NpcDialogManager.DialogType.ShortMsg;

                string messageType;
                if (subStage.AdditionalInfo != null && subStage.AdditionalInfo.TryGetValue(_messageTypeKey, out messageType))
                {
                    type = (NpcDialogManager.DialogType)Enum.Parse(typeof(NpcDialogManager.DialogType), messageType, true);
                }

                dialogManager.ShowDialog(type, message);
            }
        }

        private class SpeechTutorMessageType : TutorMessageType
        {
            public override void Close(NpcDialogManager dialogManager)
            {
                dialogManager.HideSpeech();
            }

            public override void Show(LocalizedString message, NpcDialogManager dialogManager, TutorialSubStage subStage)
            {
                // Defaults apply key by key, so a substage may override only the duration and keep
                // "talk01" and the 200 ms cross-fade.
                var animName = "talk01";
                var animDuration = 2000;
                var animCrossFade = 200;
                string npcId = null;
                var position = TutorialNpc.NpcLocation.Left;

                var data = subStage.AdditionalInfo;
                if (data != null)
                {
                    if (data.ContainsKey(_animNameKey))
                    {
                        animName = data[_animNameKey];
                    }
                    if (data.ContainsKey(_animDurationKey))
                    {
                        // int.Parse throws on non-numeric text, so a malformed duration stops the
                        // message from showing.
                        animDuration = int.Parse(data[_animDurationKey]);
                    }
                    if (data.ContainsKey(_animCrossFadeKey))
                    {
                        animCrossFade = int.Parse(data[_animCrossFadeKey]);
                    }

                    // These switch the manager into unit or ability mode before the speech is
                    // shown, passing the stored value through.
                    if (data.ContainsKey(_messageTypeUnitKey))
                    {
                        dialogManager.SetUnitModeOn(data[_messageTypeUnitKey]);
                    }
                    if (data.ContainsKey(_messageTypeActionKey))
                    {
                        dialogManager.SetAbilityModeOn(data["MessageTypeAction"]);
                    }

                    if (data.ContainsKey(_npcIdKey))
                    {
                        npcId = data[_npcIdKey];
                    }
                    if (data.ContainsKey(_npcPositionKey))
                    {
                        position = (TutorialNpc.NpcLocation) Enum.Parse(typeof(TutorialNpc.NpcLocation), data[_npcPositionKey], true);
                    }
                }

                // Durations are stored in milliseconds and passed in seconds, so the default 2000
                // becomes 2.0 and 200 becomes 0.2. When no npcId key is set, a null npcId is
                // passed as is.
                dialogManager.ShowSpeech(npcId, animName, animDuration / 1000.0f, animCrossFade / 1000.0f, message, position, null);
            }
        }
    }
}
