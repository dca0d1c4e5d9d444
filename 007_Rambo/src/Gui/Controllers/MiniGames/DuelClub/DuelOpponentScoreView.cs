/*
 * Small widget that shows an opponent's score text and a medal image. Both are set only through
 * bindings from its view model, so the getters throw. The medal is passed by sprite name to the
 * loadable-sprite call.
 */
using System;
using System.Linq.Expressions;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.MiniGames.DuelClub
{
    [Resource(GUI_PATH + NAME)]
    public class DuelOpponentScoreView : GuiView<DuelOpponentScoreViewModel>
    {
        private const string GUI_PATH = "Gui/MiniGames/DuelClub/";
        private const string NAME = "DuelOpponentScoreView";

        [SerializeField] private Text _label;
        [SerializeField] private Image _medalImage;

        private LocalizedString Text
        {
            get { throw new NotSupportedException(); }
            set => _label.text = value;
        }

        private string MedalSprite
        {
            get { throw new NotSupportedException(); }
            set => _medalImage.SetLoadableSprite(value);
        }
        
        protected override void PrepareBindings()
        {
            base.PrepareBindings();

            Bind(()=>Text,vm=>vm.Text);
            Bind(()=>MedalSprite,vm=>vm.MedalSprite);
        }
    }
}
