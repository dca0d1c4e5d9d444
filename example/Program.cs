// The engine host's part, no more: loads "the scene" (the GameObject that holds Core and its _globalMap, and the scene's
// objects that the code finds by their Instance: the static and dynamic canvases and the camera manager, or by name: the
// NPC chain's and the clan's global map containers), runs frames
// until the game reaches the playable home base (GameState.Location), prints what it reached, then keeps running, or
// stops after the number of frames given as the first argument. The one tap of the player's it makes: accepting the
// terms of use when their view shows (ticking both boxes and pressing accept), as a first start asks.
using System;
using Rambo;
using Rambo.Common;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.TermsOfUse;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int framesAfterStart = args.Length > 0 ? int.Parse(args[0]) : 0;

			LoadScene();

			GameStateManager.GameStateChanged += state => Console.WriteLine("game state: " + state);
			if (!HeadlessPlayer.RunUntil(() => AcceptTerms() && (GameStateManager.GameState == GameState.Location || HeadlessPlayer.QuitRequested), TimeSpan.FromMinutes(5))
				|| GameStateManager.GameState != GameState.Location)
			{
				Console.WriteLine("the game did not reach the home base; it is in " + GameStateManager.GameState);
				return 1;
			}
			Console.WriteLine("reached " + GameStateManager.GameState + " after " + Time.frameCount + " frames");

			if (framesAfterStart > 0)
				HeadlessPlayer.RunFrames(framesAfterStart);
			else
				HeadlessPlayer.RunUntil(() => HeadlessPlayer.QuitRequested, TimeSpan.MaxValue);
			return 0;
		}

		/// <summary>Loads the scene: its objects are made, Core's Awake starts the game.</summary>
		public static void LoadScene()
		{
			_termsAccepted = false;
			HeadlessPlayer.LoadScene("Main", () =>
			{
				HeadlessPlayer.AddSceneObject<StaticCanvas>("StaticCanvas");
				HeadlessPlayer.AddSceneObject<DynamicCanvas>("DynamicCanvas");
				HeadlessPlayer.AddSceneObject<CameraManager>("CameraManager");
				// The NPC chain's and the clan's global maps find their containers by name and put their levels in them.
				new GameObject("NpcChainGlobalMap");
				new GameObject("ClanGlobalMap");
				HeadlessPlayer.AddSceneObject<Core>("Core");
			});
		}

		private static bool _termsAccepted;

		/// <summary>Accepts the terms of use once, when their view shows; always true (a step of RunUntil's condition).</summary>
		public static bool AcceptTerms()
		{
			foreach (var view in UnityEngine.Object.FindObjectsOfType<TermsOfUseView>())
			{
				if (_termsAccepted)
					break;
				_termsAccepted = true;
				Console.WriteLine("accepting the terms of use");
				view.ViewModel.ChangeFlag(TermsOfUseViewModel.Agreement.All, true);
				view.ViewModel.Accept();
			}
			return true;
		}
	}
}
