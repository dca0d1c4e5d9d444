/*
 * Static arithmetic on resource bundles held as dynamic objects whose fields map names to amounts.
 * add, sub, mul and removeEmpty each start from a fresh empty DynamicObject, read their inputs
 * through Reflect, and write only to that new object. Fields are visited in the order orderedKeys
 * returns them.
 */
using System;

namespace evtedor
{
	public class ResourceTools : haxe.lang.HxObject
	{
		public ResourceTools(haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ResourceTools()
		{
			unchecked
			{
				evtedor.ResourceTools.__hx_ctor_rambo_ResourceTools(this);
			}
		}
		
		
		protected static void __hx_ctor_rambo_ResourceTools(evtedor.ResourceTools __hx_this)
		{
		}
		
		
		/// <summary>
		/// Merges b into a copy of a: keys on both sides are summed as ints, and keys on one side
		/// only are copied with their value unconverted. For example, a={gold:5,gems:2} and
		/// b={gold:3,wood:1} give {gold:8,gems:2,wood:1}.
		/// </summary>
		public static object add(object a, object b)
		{
			unchecked
			{
				object r = ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				{
					int _g = 0;
					haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (a) ));
					while (( _g < _g1.length ))
					{
						string f1 = haxe.lang.Runtime.toString(_g1.__get(_g));
						_g = ( _g + 1 );
						haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), haxe.root.Reflect.field(((object) (a) ), ((string) (f1) )));
					}
					
				}
				
				{
					// This loop must run after a is fully copied, because hasField on r is what
					// tells a shared key, to be summed, from a new one, to be copied.
					int _g = 0;
					haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (b) ));
					while (( _g < _g1.length ))
					{
						string f1 = haxe.lang.Runtime.toString(_g1.__get(_g));
						_g = ( _g + 1 );
						if (haxe.root.Reflect.hasField(((object) (r) ), ((string) (f1) )))
						{
							haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), ((object) (( haxe.lang.Runtime.toInt(haxe.root.Reflect.field(((object) (r) ), ((string) (f1) ))) + haxe.lang.Runtime.toInt(haxe.root.Reflect.field(((object) (b) ), ((string) (f1) ))) )) ));
						}
						else
						{
							haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), haxe.root.Reflect.field(((object) (b) ), ((string) (f1) )));
						}
						
					}
					
				}
				
				return r;
			}
		}
		
		
		/// <summary>
		/// Only a's keys reach the result; where b also has the key its amount is subtracted, and
		/// any result not above zero is dropped. Keys found only in b are ignored. For example,
		/// a={gold:5,gems:2} and b={gold:7,gems:1,wood:4} give {gems:1}, since gold becomes -2.
		/// </summary>
		public static object sub(object a, object b)
		{
			unchecked
			{
				object r = ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				{
					int _g = 0;
					haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (a) ));
					while (( _g < _g1.length ))
					{
						string f1 = haxe.lang.Runtime.toString(_g1.__get(_g));
						_g = ( _g + 1 );
						object v = haxe.root.Reflect.field(((object) (a) ), ((string) (f1) ));
						if (haxe.root.Reflect.hasField(((object) (b) ), ((string) (f1) )))
						{
							v = ((object) (( haxe.lang.Runtime.toInt(v) - haxe.lang.Runtime.toInt(haxe.root.Reflect.field(((object) (b) ), ((string) (f1) ))) )) );
						}
						
						// This filter also drops a's own zero or negative amounts when b lacks the
						// key.
						if (( haxe.lang.Runtime.toInt(v) > 0 ))
						{
							haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), ((object) (v) ));
						}
						
					}
					
				}
				
				return r;
			}
		}
		
		
		/// <summary>
		/// Scales each amount as a double, then the int cast truncates toward zero: 7 with
		/// multiplier 0.5 gives 3, and -7 gives -3. Results of zero are kept; removeEmpty can drop
		/// them afterwards.
		/// </summary>
		public static object mul(object resources, double multiplier)
		{
			unchecked
			{
				object r = ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				{
					int _g = 0;
					haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (resources) ));
					while (( _g < _g1.length ))
					{
						string f1 = haxe.lang.Runtime.toString(_g1.__get(_g));
						_g = ( _g + 1 );
						haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), ((object) (( (( (int) (( haxe.lang.Runtime.toDouble(haxe.root.Reflect.field(((object) (resources) ), ((string) (f1) ))) * multiplier )) )) )) ));
					}
					
				}
				
				
				return r;
			}
		}
		
		
		/// <summary>
		/// Copies every field except those equal to 0 under Runtime.eq, so negative amounts
		/// survive. For example, {gold:0,gems:3,wood:-1} gives {gems:3,wood:-1}.
		/// </summary>
		public static object removeEmpty(object resources)
		{
			unchecked
			{
				object r = ((object) (new haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
				{
					int _g = 0;
					haxe.root.Array _g1 = haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (resources) ));
					while (( _g < _g1.length ))
					{
						string f1 = haxe.lang.Runtime.toString(_g1.__get(_g));
						_g = ( _g + 1 );
						if (haxe.lang.Runtime.eq(haxe.root.Reflect.field(((object) (resources) ), ((string) (f1) )), ((object) (0) )))
						{
						}
						else
						{
							haxe.root.Reflect.setField(((object) (r) ), ((string) (f1) ), haxe.root.Reflect.field(((object) (resources) ), ((string) (f1) )));
						}
						
					}
					
				}
				
				return r;
			}
		}
		
	}
}
