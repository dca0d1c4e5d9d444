/*
 * Declares an internal, disposable, resettable service started with Initialize.
 */
using System;
using Facebook.Unity;
using Elravan.Common;

namespace Rambo.Statistic.FacebookAdCampaigns
{
    internal interface IFacebookAdCampaignsManager : IServiceBase, IResettable, IContainerDependent, IDisposable
    {
        void Initialize();
    }
}
