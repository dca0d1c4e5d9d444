/*
 * Map item definition for deploy transports, which overrides _init_levels so each element of the
 * given array becomes a DeployTransportLevelDef.
 */
using System;
namespace lanvetor.rambo.defData{
	public class DeployTransportDef : lanvetor.rambo.defData.MapItemDef{
		public DeployTransportDef(object value) : base(value){
		}
		
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value){
			// The value is cast to an array, and the cast throws for any other type; the loop
			// fills from the last index down, so levels keep their source order.
			haxe.root.Array valueValue = ((haxe.root.Array) (value) );
			int valueValueN = valueValue.length;
			lanvetor.rambo.defData.DeployTransportLevelDef[] _arr_valueValue = new lanvetor.rambo.defData.DeployTransportLevelDef[valueValueN];
			while (( (valueValueN-- > 0) )){
				_arr_valueValue[valueValueN] = ((lanvetor.rambo.defData.DeployTransportLevelDef) (new lanvetor.rambo.defData.DeployTransportLevelDef(valueValue.__get(valueValueN))) );
			}
			return _arr_valueValue;
		}
		
	}
}
