/*
 * Displays one donation history row in a carousel. Init shows the donor name, the elapsed time
 * formatted by MsToFormatedStringShort and the donated resources, then builds the tooltip buttons.
 * The tooltip accessors read the donor's map id, user id and name from Data.MemberData.
 */
using Elravan.Server;
using Rambo.Clans.Data;
using Rambo.Gui;
using Rambo.Gui.Controllers.Clans;
using Rambo.Services.ModelServices;
using Rambo.Services.ViewServices;
using Rambo.SharedLogic;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class DonateHistoryElement : ClanTooltipElement, ICarouselItem<DonateHistoryData>
    {
        [SerializeField]
        Text _name;

        [SerializeField]
        Text _time;

        [SerializeField]
        ResourcesElement _resources;

        public DonateHistoryData Data { get; private set; }

        public RectTransform Rect { get { return transform as RectTransform; } }
        
        /// <summary>
        /// Gets the name of the map.
        /// </summary>
        /// <returns></returns>
        public override string GetMapId()
        {
            // Data is null until Init runs, so these accessors must not be used before it.
            return Data.MemberData.MapId;
        }

        /// <summary>
        /// Gets the user.
        /// </summary>
        /// <returns></returns>
        public override string GetUserId()
        {
            return Data.MemberData.UserId;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            return Data.MemberData.Name;
        }

        public void Init(DonateHistoryData data)
        {
           _name.text = data.MemberData.Name;
            // Data is assigned before CreateButtons, so the accessors already return this row's
            // member when the buttons are built.
            Data = data;
            _time.text = Data.Time.MsToFormatedStringShort();
            _resources.Init(Data.Resources);
            CreateButtons();
        }

        /// <summary>
        /// Called when [destroy]
        /// cleans up the event handlers.
        /// </summary>
        public void Clear()
        {
        }

        /// <summary>
        /// Carousel Close forwards to the tooltip element's own Close.
        /// </summary>
        void ICarouselItem<DonateHistoryData>.Close()
        {
            Close();
        }
    }
}
