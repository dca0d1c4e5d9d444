/*
 * Holds the result of opening a chest, read from a dynamic object. It has an optional base
 * resource, hero number, hero ability card, hero boost consumable, hero part result and lottery
 * reward, and each is read only when present. The object fields use their own dispatcher types.
 * Dispatch either replaces such a field and raises its Changed event, or forwards the rest of the
 * path into that child's Dispatch. hero is the only leaf, and a deeper path under it throws.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData{
	public  class OpenChestResult : IDispatcher
	{
		
		/// <summary>
		/// All six fields are optional; a missing one stays null, and each nested type is built
		/// from its own sub-object of value.
		/// </summary>
		public OpenChestResult(object value)
		{
			unchecked 
			{
				if (global::haxe.root.Reflect.hasField(value, "baseResource")){
					this._baseResource = new OpenChestResult_baseResource(global::haxe.lang.Runtime.getField(value, "baseResource", 110295551, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "hero")){
					// Wrapped in int? so an absent hero stays null rather than 0.
					this._hero = ((int?) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "hero", 1158363130, true))) );
				}
				
				if (global::haxe.root.Reflect.hasField(value, "heroAbilityCard")){
					this._heroAbilityCard = new HeroAbilityData(global::haxe.lang.Runtime.getField(value, "heroAbilityCard", 693999296, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "heroBoostConsumable")){
					this._heroBoostConsumable = new global::lanvetor.rambo.defData.ConsumableRewardDef(global::haxe.lang.Runtime.getField(value, "heroBoostConsumable", 1380487884, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "heroPart")){
					this._heroPart = new AddHeroPartsClientResult(global::haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
				}
				
				if (global::haxe.root.Reflect.hasField(value, "lotteryReward")){
					this._lotteryReward = new OpenChestResult_lotteryReward(global::haxe.lang.Runtime.getField(value, "lotteryReward", 247813336, true));
				}
				
			}
		}
		
		#pragma warning disable 109
		protected OpenChestResult_baseResource _baseResource;
		#pragma warning restore 109
		public  event global::System.Action<OpenChestResult_baseResource> baseResourceChanged;
		
		#pragma warning disable 109
		public OpenChestResult_baseResource baseResource{
			
			get{
				return this._get_baseResource();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected int? _hero;
		#pragma warning restore 109
		public  event global::System.Action<int?> heroChanged;
		
		#pragma warning disable 109
		public int? hero{
			
			get{
				return this._get_hero();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected HeroAbilityData _heroAbilityCard;
		#pragma warning restore 109
		public  event global::System.Action<HeroAbilityData> heroAbilityCardChanged;
		
		#pragma warning disable 109
		public HeroAbilityData heroAbilityCard{
			
			get{
				return this._get_heroAbilityCard();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected global::lanvetor.rambo.defData.ConsumableRewardDef _heroBoostConsumable;
		#pragma warning restore 109
		public  event global::System.Action<global::lanvetor.rambo.defData.ConsumableRewardDef> heroBoostConsumableChanged;
		
		#pragma warning disable 109
		public global::lanvetor.rambo.defData.ConsumableRewardDef heroBoostConsumable{
			
			get{
				return this._get_heroBoostConsumable();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected AddHeroPartsClientResult _heroPart;
		#pragma warning restore 109
		public  event global::System.Action<AddHeroPartsClientResult> heroPartChanged;
		
		#pragma warning disable 109
		public AddHeroPartsClientResult heroPart{
			
			get{
				return this._get_heroPart();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected OpenChestResult_lotteryReward _lotteryReward;
		#pragma warning restore 109
		public  event global::System.Action<OpenChestResult_lotteryReward> lotteryRewardChanged;
		
		#pragma warning disable 109
		public OpenChestResult_lotteryReward lotteryReward{
			
			get{
				return this._get_lotteryReward();
			}
			
		}
		#pragma warning restore 109
		
		#pragma warning disable 109
		protected OpenChestResult_baseResource _get_baseResource()
		{
            return this._baseResource;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected int? _get_hero()
		{
            return this._hero;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected HeroAbilityData _get_heroAbilityCard()
		{
            return this._heroAbilityCard;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected global::lanvetor.rambo.defData.ConsumableRewardDef _get_heroBoostConsumable()
		{
            return this._heroBoostConsumable;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected AddHeroPartsClientResult _get_heroPart()
		{
            return this._heroPart;
		}
		#pragma warning restore 109
		
		
		#pragma warning disable 109
		protected OpenChestResult_lotteryReward _get_lotteryReward()
		{
            return this._lotteryReward;
		}
		#pragma warning restore 109
		
		
		/// <summary>
		/// Pops the first segment. At the last segment a null value clears the field, and any other
		/// value is rebuilt with the same constructor the load path uses.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value)
		{
			unchecked 
			{
				string head = path.Pop();
				bool tail = path.Count > 0;
				switch (head)
				{
					case "baseResource":
						if ((! (tail) )) {
							// The cast default is simply null; a non-null value is parsed by the
							// OpenChestResult_baseResource constructor.
							this._baseResource = ((value == null)?((OpenChestResult_baseResource) (default(OpenChestResult_baseResource)) ):new OpenChestResult_baseResource(value));
							if ((this.baseResourceChanged != null)) {
								this.baseResourceChanged(this._baseResource);
							}
							
						}
						else {
							// Forwards the remaining path into the existing child, so baseResource
							// must already be set. The child's result is ignored, this method
							// returns true, and baseResourceChanged is not raised.
							this.baseResource.Dispatch(path, value);
						}
						
						break;
					case "hero":
						if ((! (tail) )) {
							this._hero = ((value == null)?default(int?):((int?) (global::haxe.lang.Runtime.toInt(value)) ));
							if ((this.heroChanged != null)) {
								this.heroChanged(this._hero);
							}
							
						}
						else {
							// hero has no children, so any longer path is rejected with an
							// exception and the segment is not pushed back.
							throw new global::System.Exception("Invalid change dispatch: hero");
						}
						
						break;
					case "heroAbilityCard":
						if ((! (tail) )) {
							this._heroAbilityCard = ((value == null)?((HeroAbilityData) (default(HeroAbilityData)) ):new HeroAbilityData(value));
							if ((this.heroAbilityCardChanged != null)) {
								this.heroAbilityCardChanged(this._heroAbilityCard);
							}
							
						}
						else {
							// Deeper paths go into the existing ability card;
							// heroAbilityCardChanged fires only on whole replacement.
							this.heroAbilityCard.Dispatch(path, value);
						}
						
						break;
					case "heroBoostConsumable":
						if ((! (tail) )) {
							this._heroBoostConsumable = ((value == null)?((global::lanvetor.rambo.defData.ConsumableRewardDef) (default(global::lanvetor.rambo.defData.ConsumableRewardDef)) ):new global::lanvetor.rambo.defData.ConsumableRewardDef(value));
							if ((this.heroBoostConsumableChanged != null)) {
								this.heroBoostConsumableChanged(this._heroBoostConsumable);
							}
							
						}
						else {
							// Forwards into the existing consumable, which must be non-null at
							// this point.
							this.heroBoostConsumable.Dispatch(path, value);
						}
						
						break;
					case "heroPart":
						if ((! (tail) )) {
							this._heroPart = ((value == null)?((AddHeroPartsClientResult) (default(AddHeroPartsClientResult)) ):new AddHeroPartsClientResult(value));
							if ((this.heroPartChanged != null)) {
								this.heroPartChanged(this._heroPart);
							}
							
						}
						else {
							// Forwards into the existing hero part result; its own events, not
							// heroPartChanged, report inner changes.
							this.heroPart.Dispatch(path, value);
						}
						
						break;
					case "lotteryReward":
						if ((! (tail) )) {
							this._lotteryReward = ((value == null)?((OpenChestResult_lotteryReward) (default(OpenChestResult_lotteryReward)) ):new OpenChestResult_lotteryReward(value));
							if ((this.lotteryRewardChanged != null)) {
								this.lotteryRewardChanged(this._lotteryReward);
							}
							
						}
						else {
							// Forwards into the existing lottery reward, which must already be
							// set.
							this.lotteryReward.Dispatch(path, value);
						}
						
						break;
					default:
						// Unknown segment: pushed back and false returned so another dispatcher
						// can try the same path.
						path.Push(head);
						return false;
				}
				
				// Reached by every handled case, including forwarded ones, whatever the child
				// returned.
				return true;
			}
		}
	}
}
