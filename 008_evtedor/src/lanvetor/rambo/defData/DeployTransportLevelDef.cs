/*
 * Level definition for deploy transports that adds nothing to MapItemLevelDef and passes the raw
 * value straight to its constructor.
 */
namespace lanvetor.rambo.defData{
	public class DeployTransportLevelDef : lanvetor.rambo.defData.MapItemLevelDef{
		public DeployTransportLevelDef(object value) : base(value){
		}
		
		
	}
}
