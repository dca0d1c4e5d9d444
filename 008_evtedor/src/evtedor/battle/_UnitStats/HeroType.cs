/*
 * Defines a two-case enum on the haxe.lang.Enum base: Attacker with no data, and Defender carrying
 * posX and posY. Attacker is one shared instance with index 0, while each Defender call makes a
 * new object with index 1. Defenders must therefore be compared with Equals rather than by
 * reference.
 */
using System;
using haxe.io;
using Type = haxe.root.Type;
using Array = System.Array;
namespace evtedor.battle._UnitStats {
	public class HeroType : global::haxe.lang.Enum {
		
		protected HeroType(int index) : base(index){
			unchecked {
			}
			
		}
		
		
		public static readonly HeroType Attacker = new global::evtedor.battle._UnitStats.HeroType_Attacker();
		
		#pragma warning disable 109
		/// <summary>
		/// Case names are listed in index order, matching the indexes passed to base.
		/// </summary>
		protected new static readonly string[] __hx_constructs = new string[]{"Attacker", "Defender"};
		#pragma warning restore 109
		
		public static HeroType Defender(int posX, int posY) {
			unchecked {
				return new global::evtedor.battle._UnitStats.HeroType_Defender(posX, posY);
			}
			
		}
		
		
	}
	
	public sealed class HeroType_Attacker : HeroType {
		
		public HeroType_Attacker():base(0){
		}
		
		
		public override string getTag() {
			unchecked {
				return "Attacker";
			}
			
		}
		
		
	}
	
	public sealed class HeroType_Defender : HeroType {
		
		public readonly int posX;
		
		public readonly int posY;
		
		public HeroType_Defender(int posX, int posY):base(1){
			unchecked {
				this.posX = posX;
				this.posY = posY;
			}
			
		}
		
		
		/// <summary>
		/// Returns the coordinates as a new array, posX first.
		/// </summary>
		public override global::haxe.root.Array getParams() {
			unchecked {
				return new global::haxe.root.Array(new object[]{this.posX, this.posY});
			}
			
		}
		
		
		public override string getTag() {
			unchecked {
				return "Defender";
			}
			
		}
		
		
		/// <summary>
		/// The hash uses index 1 and both coordinates, matching Equals, so equal Defenders hash
		/// alike.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				return global::haxe.lang.Enum.paramsGetHashCode(1, new object[]{this.posX, this.posY});
			}
			
		}
		
		
		/// <summary>
		/// True for the same reference or for another Defender whose posX and posY both match
		/// through Type.enumEq; anything else, including null, gives false.
		/// </summary>
		public override bool Equals(object other) {
			unchecked {
				if (object.ReferenceEquals(this, other)) {
					unchecked {
						return true;
					}
					
				}
				
				global::evtedor.battle._UnitStats.HeroType_Defender a = ( other as global::evtedor.battle._UnitStats.HeroType_Defender );
				if (default(global::evtedor.battle._UnitStats.HeroType_Defender) == a) {
					unchecked {
						return false;
					}
					
				}
				
				if (( !global::haxe.root.Type.enumEq(((object) (this.posX) ), ((object) (a.posX) )) )) {
					unchecked {
						return false;
					}
					
				}
				
				if (( !global::haxe.root.Type.enumEq(((object) (this.posY) ), ((object) (a.posY) )) )) {
					unchecked {
						return false;
					}
					
				}
				
				unchecked {
					return true;
				}
				
			}
			
		}
		
		
		public override string toString() {
			unchecked {
				// Prints the tag followed by the two coordinates via paramsToString.
				return global::haxe.lang.Enum.paramsToString("Defender", new object[]{this.posX, this.posY});
			}
			
		}
		
		
	}
	
}
