/*
 * Squad tracks one group of attacking units through a battle. The constructor checks its unit and
 * hero definitions against State.instance.defs and works out counts and starting healths. deploy
 * or drop then schedules the units onto the map, and updateUnit and unitRetreated count losses
 * until checkDone marks the squad done and calls State.instance.mode.squadKilled. Nearly every
 * method reads or writes the shared State.instance singleton: its clock, scheduler, energy, random
 * seed, id counters and unit collections. deploy and drop throw once deployed is set, and deploy,
 * drop and cancelDeploy all set it. getTargets and the spawn helpers answer queries about the
 * squad, and the __hx_ methods expose members by name to the Haxe runtime's reflection.
 */
using System;
using haxe.lang;
using haxe.root;

namespace evtedor.battle
{
	/// <summary>
	/// Counters are kept in two groups. Own units include the hero and are tracked by deadCount,
	/// retreatedCount and deployedCount. Extra units are dropped with an owner unit and are tracked
	/// by extraUnitsCount and its own dead and retreated counts. checkDone compares each group
	/// against its own total.
	/// </summary>
	public class Squad : haxe.lang.HxObject
	{
		
		/// <summary>
		/// Builds an instance with every field left at its C# default value. No defs lookup or
		/// validation runs, unlike the other constructor.
		/// </summary>
		public Squad(haxe.lang.EmptyObject empty) : base()
		{
		}
		
		
		/// <summary>
		/// All setup happens in __hx_ctor_evtedor_battle_Squad. It throws a wrapped HaxeException
		/// for an unknown unit or hero def, or for a squad with nothing in it.
		/// </summary>
		public Squad(int id, global::evtedor.battle.SquadState state, global::evtedor.battle.SquadStats stats) : base()
		{
			unchecked
			{
				global::evtedor.battle.Squad.__hx_ctor_evtedor_battle_Squad(this, id, state, stats);
			}
		}
		
		
		protected static   void __hx_ctor_evtedor_battle_Squad(global::evtedor.battle.Squad __hx_this, int id, global::evtedor.battle.SquadState state, global::evtedor.battle.SquadStats stats)
		{
			unchecked
			{
				// Every field is reset first. id, extId, heroHealth, targetsUpdatedAt and
				// initialHeroHealth use -1 as their unset value.
				__hx_this.unitsCount = 0;
				__hx_this.totalCount = 0;
				__hx_this.extraUnitsCount = 0;
				__hx_this.deadCount = 0;
				__hx_this.deadUnitsCount = 0;
				__hx_this.extraDeadUnitsCount = 0;
				__hx_this.retreatedCount = 0;
				__hx_this.extraUnitsRetreatedCount = 0;
				__hx_this.unitsLevel = 0;
				__hx_this.extId = -1;
				__hx_this.id = -1;
				__hx_this.spawnCounter = 0;
				__hx_this.deployPos = default(global::evtedor.battle.Vec2);
				__hx_this.startPos = default(global::evtedor.battle.Vec2);
				__hx_this.deployDir = default(global::evtedor.battle.Vec2);
				__hx_this.selfdeployed = false;
				__hx_this.done = false;
				__hx_this.deployTimer = default(global::evtedor.battle._Scheduler.TimeoutEvent);
				__hx_this.deployedCount = 0;
				__hx_this.deployedDone = 0;
				__hx_this.deployedTotal = 0;
				__hx_this.flare = default(global::evtedor.battle.Flare);
				__hx_this.savedUnitHealthes = default(global::haxe.root.Array);
				__hx_this.deployed = false;
				__hx_this.heroDiedAt = default(global::evtedor.battle.Vec2);
				__hx_this.heroHealth = -1;
				__hx_this.heroTaken = false;
				__hx_this.targetsUpdatedAt = -1;
				__hx_this.initialHeroHealth = -1;
				__hx_this.initialUnitHealths = default(global::haxe.root.Array);
				{
					__hx_this.id = id;
					__hx_this.extId = state.id;
					__hx_this.squadStats = stats;
					// A null def skips this check. A non-null def must be a key of the units defs
					// table.
					if (( state.def != null ) && ( ! (( (global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.units) )) ).exists(state.def) ) )) {
						throw haxe.lang.HaxeException.wrap("invalid squad unit def");
					}
					
					global::evtedor.battle.UnitDef unitDef = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.units) )) ).get(state.def)) );
					__hx_this.unitsDef = unitDef;
					__hx_this.unitsLevel = state.level;
					// totalCount starts as the plain unit count and gains one below for a living
					// hero. unitsCount never includes the hero.
					__hx_this.totalCount = __hx_this.unitsCount = state.count;
					global::evtedor.battle.HeroState heroState = state.hero;
					__hx_this.hero = heroState;
					__hx_this.heroTaken = false;
					// A hero with health 0 or less is still stored in hero but is neither
					// validated nor counted. So a squad with zero units and only a dead hero fails
					// the check that follows.
					if (( heroState != null ) && ( heroState.health > 0 )) {
						if (( ! (( (global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.heroes) )) ).exists(heroState.def) ) )) {
							throw haxe.lang.HaxeException.wrap("invalid squad hero def");
						}
						
						__hx_this.totalCount++;
					}
					
					if (__hx_this.totalCount <= 0) {
						throw haxe.lang.HaxeException.wrap("invalid squad");
					}
					
					// deployedTotal adds one entry of getSpawnedUnitsId for each regular unit.
					// With 4 units, a living hero and spawn list [a, a, b], it is 5 + 3 * 4 = 17.
					// tryRemoveDeploymentMark waits for deployedDone to reach this number.
					__hx_this.deployedTotal = __hx_this.totalCount;
					__hx_this.deployedTotal += ( __hx_this.getSpawnedUnitsId().length * __hx_this.unitsCount );
					// Saved healths are first copied as ints. Each regular unit then takes the
					// saved value at its index, or the full stats.unit.health when the list is too
					// short. Count 3 with saved [40, 50] gives [40, 50, full]. Saved entries
					// beyond unitsCount stay in savedUnitHealthes but are not used here.
					if (state.savedHealthes != null) {
						__hx_this.savedUnitHealthes = new global::haxe.root.Array();
						{
							int n = 0;
							int savedCount = state.savedHealthes.length;
							while (( n < savedCount )) {
								int health = global::haxe.lang.Runtime.toInt(state.savedHealthes.__get(n));
								++ n;
								__hx_this.savedUnitHealthes.push(((object) (health) ));
							}
							
						}
						
						__hx_this.initialUnitHealths = new global::haxe.root.Array();
						int i = 0;
						while (( i < __hx_this.unitsCount )) {
							// savedUnitHealth is the unit index, captured before i advances.
							int savedUnitHealth = i;
							++ i;
							if (savedUnitHealth < __hx_this.savedUnitHealthes.length) {
								__hx_this.initialUnitHealths.push(((object) (global::haxe.lang.Runtime.toInt(__hx_this.savedUnitHealthes.__get(savedUnitHealth))) ));
							}
							 else {
								__hx_this.initialUnitHealths.push(((object) (stats.unit.health) ));
							}
							
							
						}
						
					}
					 else {
						// Without saved data, every regular unit starts at full unit health. Zero
						// units gives an empty array.
						__hx_this.initialUnitHealths = new global::haxe.root.Array();
						int i1 = 0;
						while (( i1 < __hx_this.unitsCount )) {
							i1++;
							__hx_this.initialUnitHealths.push(((object) (stats.unit.health) ));
						}
						
					}
					
					// initialHeroHealth is set for any hero, living or dead. It uses savedHealth
					// unless that is -1; otherwise it uses the hero stats' health, or 0 when
					// stats.hero is null. Without a hero it stays -1.
					if (__hx_this.hero != null) {
						if (( __hx_this.hero.savedHealth != -1 )) {
							__hx_this.initialHeroHealth = __hx_this.hero.savedHealth;
						}
						 else {
							global::evtedor.battle.UnitStats heroStats = stats.hero;
							__hx_this.initialHeroHealth = ( (( heroStats == null )) ? (0) : (heroStats.health) );
						}
						
					}
					
					// Starts empty. updateUnit fills it with the last reported health for each own
					// non-hero unit id.
					__hx_this.unitHealthes = new global::haxe.ds.IntMap();
				}
			}
		}
		
		
		/// <summary>
		/// True when all own units (hero included) are counted dead and all extra units are too.
		/// Retreats do not add to deadCount, so a squad that lost units to retreat does not report
		/// allDead, even though checkDone can still finish it.
		/// </summary>
		public bool allDead
		{
			get
			{
				unchecked
				{
					return ( (( this.deadCount >= this.totalCount )) ? ((this.extraDeadUnitsCount >= this.extraUnitsCount)) : (false) );
				}
			}
		}
		
		
		/// <summary>
		/// Releases the flare only when four things hold: the squad is deployed, deployedDone
		/// equals deployedTotal, a flare exists, and it reports being a deployment mark. The field
		/// is cleared after remRef, so a second call does not release the flare again.
		/// </summary>
		public virtual void tryRemoveDeploymentMark()
		{
			unchecked
			{
				if (( this.deployed && ( this.deployedDone == this.deployedTotal ) && ( this.flare != null ) && this.flare.get_isDeploymentMark() )) {
					this.flare.remRef();
					this.flare = default(global::evtedor.battle.Flare);
				}
				
			}
		}
		
		
		/// <summary>
		/// Places the squad on the deploy edge nearest (posX, posY), keeping clear of other
		/// deployed squads. It then charges energy and schedules the unit drop after delay, or at
		/// once for self-deployed units. It throws if the squad is already deployed, if the
		/// position lies on no deploy contour, or if energy is short.
		/// </summary>
		public virtual void deploy(int posX, int posY, int spread, int delay)
		{
			unchecked
			{
				global::evtedor.battle.Squad _gthis = this;
				if (this.deployed) {
					throw haxe.lang.HaxeException.wrap("squad is already deployed");
				}
				
				global::evtedor.battle.MapDef mapDef = ((global::evtedor.battle.MapDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.maps) )) ).get(global::evtedor.battle.State.instance.mapId)) );
				// The contour lookup takes the position divided by 8, so (800, 400) becomes
				// (100.0, 50.0). The rest of the method compares the undivided position directly
				// with the contour verts.
				int c = global::evtedor.battle.State.instance.getDeployCountour(( ((double) (posX) ) / 8.0 ), ( ((double) (posY) ) / 8.0 ));
				if (( c < 0 )) {
					throw haxe.lang.HaxeException.wrap("invalid deploy position");
				}
				
				// Only the contour's first two verts are used. The deploy edge runs from verts[0]
				// to verts[1] with direction (lx, ly).
				global::evtedor.battle.ContourDef c1 = mapDef.deploy[c];
				global::evtedor.battle.Vec2 vert1 = ((global::evtedor.battle.Vec2) (c1.verts.__get(1)) );
				global::evtedor.battle.Vec2 vert0 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
				int lx = ( vert1.x - vert0.x );
				int ly = ( vert1.y - vert0.y );
				// periods is a sorted list of boundaries, each measured as a dot product with (lx,
				// ly) from verts[0]. An even index opens a free stretch and the following odd
				// index closes it. For an edge of (100, 0), arcLen is 100 * 2.5 * 8 = 2000, and
				// periods starts as [2000, 8000], that is 20 to 80 units along the edge.
				int arcLen = ((int) (((((int) (global::System.Math.Sqrt(((double) ((( ( lx * lx ) + ( ly * ly ) )) )) )) )) * 2.5) * 8.0) );
				global::haxe.root.Array periods = new global::haxe.root.Array(new object[]{((object) (arcLen) ), ((object) ((( ( ( lx * lx ) + ( ly * ly ) ) - arcLen )) ) )});
				int i = 0;
				global::haxe.root.Array squads = global::evtedor.battle.State.instance.squads;
				// Each other deployed squad blocks 2 * arcLen on both sides of its deployPos
				// projection. Example: periods [2000, 8000] and another squad at 9000 give a
				// blocked range of 5000 to 13000. The start lands at index 1 and the end runs past
				// the list to index 2. splice(1, 1) leaves [2000], and since 1 is odd, 5000 is
				// inserted, giving [2000, 5000].
				while (( i < squads.length )) {
					global::evtedor.battle.Squad otherSquad = ((global::evtedor.battle.Squad) (squads.__get(i)) );
					 ++ i;
					// Squads without a deployPos are skipped even when their deployed flag is set.
					if (( (( ! (otherSquad.deployed) )) || (( otherSquad.deployPos == null )) )) {
						continue;
					}
					
					global::evtedor.battle.Vec2 otherPos = otherSquad.deployPos;
					global::evtedor.battle.Vec2 origin = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
					int limitStartAcc = ( ( ( lx * ( otherPos.x - origin.x ) ) + ( ly * ( otherPos.y - origin.y ) ) ) - ( 2 * arcLen ) );
					int limitStartIndex = 0;
					do {
						if (( limitStartAcc < global::haxe.lang.Runtime.toInt(periods.__get(limitStartIndex)) )) {
							break;
						}
						
						limitStartIndex += 1;
					}
					while (( limitStartIndex < periods.length ));
					
					global::evtedor.battle.Vec2 otherPos1 = otherSquad.deployPos;
					global::evtedor.battle.Vec2 origin1 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
					int limitEndAcc = ( ( ( lx * ( otherPos1.x - origin1.x ) ) + ( ly * ( otherPos1.y - origin1.y ) ) ) + ( 2 * arcLen ) );
					int limitEndIndex = limitStartIndex;
					do {
						if (( limitEndAcc <= global::haxe.lang.Runtime.toInt(periods.__get(limitEndIndex)) )) {
							break;
						}
						
						limitEndIndex += 1;
					}
					while (( limitEndIndex < periods.length ));
					
					// An odd end index means the blocked range ends inside a free stretch, so its
					// end becomes a new opening boundary. An odd start index likewise means it
					// begins inside one, so its start becomes a closing boundary. The end is
					// inserted before splicing so that limitStartIndex still points at the right
					// place.
					if (( ( limitEndIndex % 2 ) == 1 )) {
						periods.insert(limitEndIndex, ((object) (limitEndAcc) ));
					}
					
					periods.splice(limitStartIndex, ( limitEndIndex - limitStartIndex ));
					if (( ( limitStartIndex % 2 ) == 1 )) {
						periods.insert(limitStartIndex, ((object) (limitStartAcc) ));
					}
					
					// Once nothing is free, the remaining squads cannot change the outcome, so the
					// loop stops. The clamped edge point computed below is then used unchanged.
					if (( periods.length <= 0 )) {
						break;
					}
					
				}
				
				global::evtedor.battle.Vec2 e = ((global::evtedor.battle.Vec2) (c1.verts.__get(1)) );
				global::evtedor.battle.Vec2 e1 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
				// deployDir is the edge direction turned a quarter: (x, y) becomes (y, -x), so an
				// edge of (100, 0) gives (0, -100). Its length equals the edge length.
				this.deployDir = new global::evtedor.battle.Vec2(( e.x - e1.x ), ( e.y - e1.y ));
				this.deployDir = new global::evtedor.battle.Vec2(this.deployDir.y, -this.deployDir.x);
				global::evtedor.battle.Vec2 ve1 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
				global::evtedor.battle.Vec2 ve2 = ((global::evtedor.battle.Vec2) (c1.verts.__get(1)) );
				int vx = ( ve2.x - ve1.x );
				int vy = ( ve2.y - ve1.y );
				// Projects (posX, posY) onto the edge and clamps the result to the edge's ends.
				// vpx is the dot product and vv the squared length. The point blends verts[0] and
				// verts[1] by vpx / vv using integer division.
				int vpx = ( ( vx * ( posX - ve1.x ) ) + ( vy * ( posY - ve1.y ) ) );
				global::evtedor.battle.Vec2 closest = default(global::evtedor.battle.Vec2);
				if (( vpx <= 0 )) {
					closest = ve1;
				}
				 else {
					int vv = ( ( vx * vx ) + ( vy * vy ) );
					closest = ( (( vv <= vpx )) ? (ve2) : (new global::evtedor.battle.Vec2(( ( ( ve1.x * ( vv - vpx ) ) + ( ve2.x * vpx ) ) / vv ), ( ( ( ve1.y * ( vv - vpx ) ) + ( ve2.y * vpx ) ) / vv ))) );
				}
				
				// Finds the first boundary at or past the projected point. An even curI means the
				// point lies outside every free stretch, so it moves to the nearer neighbouring
				// boundary, or to the last boundary when past the end. With periods [2000, 5000]
				// and a point at 7000, curI ends at 2 and curD becomes 5000. For edge (100, 0) the
				// new point is verts[0] + (100 * 5000 / 10000, 0), which is 50 units along.
				if (( periods.length > 0 )) {
					int curI = 0;
					global::evtedor.battle.Vec2 ve11 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
					int curD = ( ( lx * ( closest.x - ve11.x ) ) + ( ly * ( closest.y - ve11.y ) ) );
					do {
						if (( curD <= global::haxe.lang.Runtime.toInt(periods.__get(curI)) )) {
							break;
						}
						
						curI += 1;
					}
					while (( curI < periods.length ));
					
					if (( ( curI % 2 ) == 0 )) {
						// The comparison is strict, so a point exactly midway goes to the later
						// boundary.
						if (( ( curI > 0 ) && ( ( curI >= periods.length ) || ( ( curD - global::haxe.lang.Runtime.toInt(periods.__get(( curI - 1 )))) < ( global::haxe.lang.Runtime.toInt(periods.__get(curI)) - curD ) ) ) )) {
							curD = global::haxe.lang.Runtime.toInt(periods.__get(( curI - 1 )));
						}
						 else {
							curD = global::haxe.lang.Runtime.toInt(periods.__get(curI));
						}
						
						int dx = lx;
						int dy = ly;
						dx *= curD;
						dy *= curD;
						int vv1 = ( ( lx * lx ) + ( ly * ly ) );
						dx /= vv1;
						dy /= vv1;
						global::evtedor.battle.Vec2 ve12 = ((global::evtedor.battle.Vec2) (c1.verts.__get(0)) );
						closest = new global::evtedor.battle.Vec2(( ve12.x + dx ), ( ve12.y + dy ));
					}
					
				}
				
				// A unit def listed in the map's selfdeployed list starts behind the edge and gets
				// no start delay.
				this.selfdeployed = ( mapDef.selfdeployed.indexOf(((object) (this.unitsDef.defId) ), null) != -1 );
				global::evtedor.battle.Vec2[] pos = new global::evtedor.battle.Vec2[]{closest};
				// The start point is moved from the edge point against deployDir by
				// deploymentDistanceFromBorder. With deployDir (0, -100) and distance 30, the
				// offset is (0, -3000) / 100 = (0, -30), so the start is closest plus (0, 30).
				if (this.selfdeployed) {
					int offsetX = this.deployDir.x;
					int offsetY = this.deployDir.y;
					int distance = global::evtedor.battle.State.instance.defs.deploymentDistanceFromBorder;
					offsetX *= distance;
					offsetY *= distance;
					global::evtedor.battle.Vec2 dir = this.deployDir;
					int length = ((int) (global::System.Math.Sqrt(((double) (( ( dir.x * dir.x ) + ( dir.y * dir.y ) )) ))) );
					offsetX /= length;
					offsetY /= length;
					pos[0] = new global::evtedor.battle.Vec2(( closest.x - offsetX ), ( closest.y - offsetY ));
				}
				
				// The cost is deployCost for each regular unit; the hero adds nothing. This throw
				// comes after deployDir and selfdeployed are written, but before any energy, timer
				// or position change.
				int c2 = ( this.unitsDef.deployCost * this.unitsCount );
				if (( ! (global::evtedor.battle.State.instance.isEnoughEnergy(c2)) )) {
					throw haxe.lang.HaxeException.wrap("not enough energy for deploy!");
				}
				
				// These values reach the timer callback through one-element arrays, which the
				// callback can read or replace.
				global::evtedor.battle.UnitDef[] unitsDefRef = new global::evtedor.battle.UnitDef[]{this.unitsDef};
				// A flare is placed only if the squad has none yet. Its spread comes from the
				// caller.
				if (( this.flare == null )) {
					global::evtedor.battle.Flare.deploy(posX, posY, this.id, spread);
				}
				
				global::evtedor.battle.UnitDef def = unitsDefRef[0];
				global::evtedor.battle.Vec2 pos1 = pos[0];
				// hero stays -1 without a living hero. Otherwise it is 0, or totalCount - 1 when
				// the hero's squadSpeed is below 100, or totalCount / 2 at exactly 100. For 4
				// units plus a hero (totalCount 5), the exact-100 case gives 2. The value is
				// passed to the timer callback.
				int hero = -1;
				if (( ( this.hero != null ) && ( this.hero.health > 0 ) )) {
					hero = 0;
					global::evtedor.battle.UnitDef heroDef = ((global::evtedor.battle.UnitDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.heroes) )) ).get(this.hero.def)) );
					if (( heroDef.squadSpeed < 100 )) {
						hero = ( this.totalCount - 1 );
					}
					 else if (( heroDef.squadSpeed == 100 )) {
						hero = ( this.totalCount >> 1 );
					}
					
				}
				
				// The callback is stored in an array that is also passed into it, so the callback
				// can reach its own reference.
				global::haxe.lang.Function[] onTimer = new global::haxe.lang.Function[1];
				onTimer[0] = new global::evtedor.battle.Squad_deploy_216__Fun(unitsDefRef, def, pos1, hero, pos, onTimer, delay, closest, _gthis);
				// The timer is kept in deployTimer so that cancelDeploy can clear it.
				this.deployTimer = global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + ( (( this.selfdeployed )) ? (0) : (delay) ) ), onTimer[0]);
				// Energy is taken and positions recorded only after scheduling. deployPos is the
				// edge point that later squads avoid; startPos is where units begin.
				global::evtedor.battle.State.instance.changeEnergy(-c2);
				this.deployPos = closest;
				this.startPos = pos[0];
				// The deploy effect takes the next fxId. It receives the mark position and edge
				// point divided by 8, plus the unit defId, deployDir and the squad id.
				if (( global::evtedor.battle.State.instance.eventHandler != null )) {
					global::evtedor.battle.IEventHandler handler = global::evtedor.battle.State.instance.eventHandler;
					global::evtedor.battle.State fxState = global::evtedor.battle.State.instance;
					int fxId = fxState.nextFxId;
					fxState.nextFxId = ( fxId + 1 );
					global::evtedor.battle.Vec2f markPos = new global::evtedor.battle.Vec2f(((object) (( ((double) (posX) ) / 8.0 )) ), ((object) (( ((double) (posY) ) / 8.0 )) ));
					global::evtedor.battle.Vec2f deployPosF = new global::evtedor.battle.Vec2f(((object) (( ((double) (closest.x) ) / 8.0 )) ), ((object) (( ((double) (closest.y) ) / 8.0 )) ));
					handler.StartFX("deploy", fxId, null, markPos, new global::haxe.root.Array(new object[]{((object) (this.unitsDef.defId) ), ((object) (deployPosF) ), ((object) (this.deployDir) ), ((object) (this.id) )}));
				}
				
				this.deployed = true;
			}
		}
		
		
		/// <summary>
		/// Creates one unit near (posX, posY) through def.ctor, adds it to the attackers and
		/// schedules a callback after delay. Each call advances State.instance.random twice, even
		/// with spread 0, so the number and order of calls affect every later random draw.
		/// </summary>
		public virtual global::evtedor.battle.entities.Unit dropUnit(int posX, int posY, int spread, int delay, global::evtedor.battle.UnitDef def, global::evtedor.battle.UnitStats stats, global::evtedor.battle.entities.Unit ownerUnit, bool checkOccupancy)
		{
			unchecked
			{
				global::evtedor.battle.Squad _gthis = this;
				// Random step: r = ((r * 9301 + 49297) & 134217727) % 233280. The radius is sqrt(r
				// * 4096 / 233280) * spread / 64. The integer quotient is at most 4095, so the
				// root stays just under 64 and the radius stays below spread. Spread 0 puts the
				// unit exactly at (posX, posY).
				global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
				int x2 = ((int) (( ( global::System.Math.Sqrt(((double) (( ( global::evtedor.battle.State.instance.random * 4096 ) / 233280 )) )) * spread ) / 64.0 )) );
				global::evtedor.battle.State.instance.random = ( ( ( ( global::evtedor.battle.State.instance.random * 9301 ) + 49297 ) & 134217727 ) % 233280 );
				// The second draw gives an angle from 0 to 359. Its sine comes from
				// MathUtils.sinTable using sin(a) = -sin(360 - a) for angles above 180.
				int angle = ( ( global::evtedor.battle.State.instance.random * 360 ) / 233280 );
				int angle1 = ( ( ( angle % 360 ) + 360 ) % 360 );
				int s;
				if (( angle1 > 180 )) {
					angle1 = ( 360 - angle1 );
					s = -global::evtedor.battle.MathUtils.sinTable[angle1];
				}
				 else {
					s = ((global::evtedor.battle.MathUtils.sinTable[angle1]));
				}
				
				// The y factor is the table sine of angle + 90, wrapped into 0..359 and folded the
				// same way.
				int angle2 = ( angle + 90 );
				angle2 = ( ( ( angle2 % 360 ) + 360 ) % 360 );
				int c;
				if (( angle2 > 180 )) {
					angle2 = ( 360 - angle2 );
					c = -global::evtedor.battle.MathUtils.sinTable[angle2];
				}
				 else {
					c = ((global::evtedor.battle.MathUtils.sinTable[angle2]));
				}
				
				// Each offset is radius times the table value divided by 1048576: x uses the sine
				// and y uses the angle + 90 value.
				global::evtedor.battle.Vec2 unitPos = new global::evtedor.battle.Vec2(( posX + ( ( x2 * s ) / 1048576 ) ), ( posY + ( ( x2 * c ) / 1048576 ) ));
				if (checkOccupancy) {
					// findSpaceAt receives the centre, -spread and the random point, and its
					// result replaces the random point.
					unitPos = global::evtedor.battle.State.instance.occupancy.findSpaceAt(posX, posY, -spread, unitPos.x, unitPos.y);
				}
				
				global::evtedor.battle.State state = global::evtedor.battle.State.instance;
				// The unit id is taken from the shared counter before the unit is built.
				int unitId = state.nextUnitId;
				state.nextUnitId = ( unitId + 1 );
				// def.ctor is called dynamically with def, position, this squad, the id, stats, -1
				// and ownerUnit, in that order.
				global::evtedor.battle.entities.Unit unit = ((global::evtedor.battle.entities.Unit) (def.ctor.__hx_invokeDynamic(new object[]{((object) (def) ), ((object) (unitPos.x) ), ((object) (unitPos.y) ), ((object) (this) ), ((object) (unitId) ), ((object) (stats) ), ((object) (-1) ), ((object) (ownerUnit) )})) );
				global::evtedor.battle.State.instance.attackers.@add(unit);
				global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + delay ), new global::evtedor.battle.Squad_dropUnit_378__Fun(ownerUnit, unit, unitPos, _gthis));
				// Only units without an owner count toward deployedCount. checkDone uses that
				// count as the total when State.instance.retreat is set.
				if (( unit.ownerUnit == null )) {
					this.deployedCount++;
				}
				
				return unit;
			}
		}
		
		
		/// <summary>
		/// Counts the extra unit before dropping it, so checkDone already expects it when a death
		/// or retreat is reported. Placement is exact (spread 0) and immediate (delay 0), and skips
		/// the occupancy search.
		/// </summary>
		public virtual global::evtedor.battle.entities.Unit dropExtraUnit(global::evtedor.battle.entities.Unit unitOwner, int posX, int posY, global::evtedor.battle.UnitDef unitsDef, global::evtedor.battle.UnitStats unitStats)
		{
			unchecked
			{
				this.extraUnitsCount++;
				return this.dropUnit(posX, posY, 0, 0, unitsDef, unitStats, unitOwner, false);
			}
		}
		
		
		/// <summary>
		/// Schedules one callback after delay, carrying spread, position, period and duration, and
		/// sets deployed at once. No energy is charged here, and deployPos, startPos and deployDir
		/// are not set here.
		/// </summary>
		public virtual void drop(int posX, int posY, int spread, int period, int delay, int duration)
		{
			unchecked
			{
				global::evtedor.battle.Squad _gthis = this;
				if (this.deployed) {
					throw haxe.lang.HaxeException.wrap("squad is already deployed");
				}
				
				global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + delay ), new global::evtedor.battle.Squad_drop_408__Fun(spread, posY, posX, period, duration, _gthis));
				this.deployed = true;
			}
		}
		
		
		/// <summary>
		/// Clears a pending deploy timer if one exists, then lets checkDone test the counts. It
		/// also marks the squad deployed, so later deploy and drop calls throw.
		/// </summary>
		public virtual void cancelDeploy()
		{
			unchecked
			{
				if (( this.deployTimer != null )) {
					global::evtedor.battle.State.instance.scheduler.clearTimeout(this.deployTimer);
				}
				
				this.deployTimer = default(global::evtedor.battle._Scheduler.TimeoutEvent);
				this.checkDone();
				this.deployed = true;
			}
		}
		
		
		/// <summary>
		/// Returns 0 with no hero or a dead one, and 1 when savedHealth is -1. Otherwise it returns
		/// savedHealth / (health * 100); savedHealth 5000 and health 100 give 0.5.
		/// </summary>
		public virtual double getHeroRelativeHealth()
		{
			unchecked
			{
				if (( this.hero != null )) {
					if (( this.hero.health <= 0 )) {
						return 0.0;
					}
					
					if (( this.hero.savedHealth == -1 )) {
						return 1.0;
					}
					
					return ( ((double) (this.hero.savedHealth) ) / ((double) (( this.hero.health * 100 )) ) );
				}
				
				return 0.0;
			}
		}
		
		
		public virtual void updateUnit(global::evtedor.battle.entities.Unit unit, int health)
		{
			unchecked
			{
				// Health is recorded only when extId is 0 or more, and only for units without an
				// owner. The hero's goes to heroHealth and other units' go into unitHealthes by
				// unit id. Negative values are stored as 0.
				if (( this.extId >= 0 )) {
					if (( unit.ownerUnit == null )) {
						if (unit.def.isHero) {
							this.heroHealth = ( (( health < 0 )) ? (0) : (health) );
						}
						 else {
							this.unitHealthes.@set(((object) (unit.id) ), ((object) (( (( health < 0 )) ? (0) : (health) )) ));
						}
						
					}
					
				}
				
				// Each call with health 0 or below adds one death; the method keeps no per-unit
				// dead flag of its own.
				if (( health <= 0 )) {
					if (( unit.ownerUnit == null )) {
						this.deadCount++;
						if (unit.def.isHero) {
							// heroDiedAt is the hero's position divided by 8 with integer
							// division, so (805, 400) becomes (100, 50).
							this.heroDiedAt = new global::evtedor.battle.Vec2(( unit.posX / 8 ), ( unit.posY / 8 ));
						}
						 else {
							// When the level has spawned units, the dead unit's unused spawns are
							// added to spawnCounter. spawnCount 3 with unit.spawnCount 1 adds 2,
							// which lowers getSpawnStorageLevel.
							if (this.containSpawnUnits()) {
								global::evtedor.battle.UnitLevelDef levelDef = ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.unitsDef.levels) )) ).get(this.unitsLevel)) );
								global::evtedor.battle.SpawnedUnitsDef spawnedDef = levelDef.spawnedUnitsDef;
								this.spawnCounter += ( spawnedDef.spawnCount - unit.spawnCount );
							}
							
							this.deadUnitsCount++;
						}
						
					}
					 else {
						// Any unit with an owner counts as an extra dead unit, whether or not it
						// is a hero.
						this.extraDeadUnitsCount++;
					}
					
					// checkDone runs only on a death, not on every health update.
					this.checkDone();
				}
				
			}
		}
		
		
		/// <summary>
		/// Counts a retreat and either moves the unit back or reports it gone. It then runs
		/// checkDone and, when the squad is done, starts a retreat effect at deployPos divided by
		/// 8.
		/// </summary>
		public virtual void unitRetreated(global::evtedor.battle.entities.Unit unit)
		{
			unchecked
			{
				if (( unit.ownerUnit != null )) {
					this.extraUnitsRetreatedCount++;
				}
				 else {
					this.retreatedCount++;
				}
				
				// Self-deployed units walk back over the retreat action's delay. Regular units go
				// to startPos; the hero goes to a point behind deployPos at distance speed * delay
				// / 1000. With speed 200, delay 1500 and deployDir (0, -100), the distance is 300
				// and the target is deployPos plus (0, 300).
				if (this.selfdeployed) {
					int duration = ((global::evtedor.battle.ActionDef) (((global::haxe.ds.StringMap) (((object) (global::evtedor.battle.State.instance.defs.actions) )) ).get("retreat")) ).delay;
					global::evtedor.battle.Vec2 targetPos = this.startPos;
					if (unit.def.isHero) {
						int offsetX = this.deployDir.x;
						int offsetY = this.deployDir.y;
						int distance = ( ( unit.def.speed * duration ) / 1000 );
						offsetX *= distance;
						offsetY *= distance;
						global::evtedor.battle.Vec2 dir = this.deployDir;
						int length = ((int) (global::System.Math.Sqrt(((double) (( ( dir.x * dir.x ) + ( dir.y * dir.y ) )) ))) );
						offsetX /= length;
						offsetY /= length;
						global::evtedor.battle.Vec2 from = this.deployPos;
						targetPos = new global::evtedor.battle.Vec2(( from.x - offsetX ), ( from.y - offsetY ));
					}
					
					if (( global::evtedor.battle.State.instance.eventHandler != null )) {
						global::evtedor.battle.State.instance.eventHandler.UnitMove(unit.id, new global::evtedor.battle.Vec2f(((object) (( ((double) (unit.posX) ) / 8.0 )) ), ((object) (( ((double) (unit.posY) ) / 8.0 )) )), global::evtedor.battle.State.instance.time, new global::evtedor.battle.Vec2f(((object) (( ((double) (targetPos.x) ) / 8.0 )) ), ((object) (( ((double) (targetPos.y) ) / 8.0 )) )), ( global::evtedor.battle.State.instance.time + duration ));
					}
					
					// The unit's callback runs when the walk ends.
					global::evtedor.battle.State.instance.scheduler.addTimeout(( global::evtedor.battle.State.instance.time + duration ), new global::evtedor.battle.Squad_unitRetreated_490__Fun(unit));
				}
				 else {
					// Units of other squads are only reported to the event handler as retreated.
					if (( global::evtedor.battle.State.instance.eventHandler != null )) {
						global::evtedor.battle.State.instance.eventHandler.UnitRetreat(unit.id);
					}
					
				}
				
				this.checkDone();
				// done stays set once reached. So the retreat effect starts on the call that
				// finishes the squad and again on any later retreat call.
				if (( this.done && ( global::evtedor.battle.State.instance.eventHandler != null ) )) {
					global::evtedor.battle.IEventHandler handler = global::evtedor.battle.State.instance.eventHandler;
					global::evtedor.battle.State state = global::evtedor.battle.State.instance;
					int fxId = state.nextFxId;
					state.nextFxId = ( fxId + 1 );
					handler.StartFX("retreat", fxId, null, new global::evtedor.battle.Vec2f(((object) (( ((double) (this.deployPos.x) ) / 8.0 )) ), ((object) (( ((double) (this.deployPos.y) ) / 8.0 )) )), new global::haxe.root.Array(new object[]{((object) (this.id) )}));
				}
				
			}
		}
		
		
		/// <summary>
		/// Marks the squad done, once, when two equalities hold. Dead plus retreated own units must
		/// equal the total, which is deployedCount when State.instance.retreat is set and
		/// totalCount otherwise. Dead plus retreated extra units must equal extraUnitsCount. With
		/// totalCount 5, 3 dead and 2 retreated, and no extra units, the squad is done.
		/// </summary>
		public virtual void checkDone()
		{
			unchecked
			{
				if (this.done) {
					return;
				}
				
				int totalDestroyedCount = ( this.deadCount + this.retreatedCount );
				int totalExtraDestroyedCount = ( this.extraDeadUnitsCount + this.extraUnitsRetreatedCount );
				int totalUnits = ( (( global::evtedor.battle.State.instance.retreat )) ? (this.deployedCount) : (this.totalCount) );
				// Logs all the counters through haxe.Log.trace on every call that passes the done
				// check.
				global::haxe.Log.trace.__hx_invoke2_o(0.0, ( ( ( ( ( ( ( ( ( ( ( ( ( "squadId -> " + global::haxe.lang.Runtime.toString(((object) (this.id) )) ) + " deadCount -> " ) + global::haxe.lang.Runtime.toString(((object) (this.deadCount) )) ) + " retreatedCount -> " ) + global::haxe.lang.Runtime.toString(((object) (this.retreatedCount) )) ) + " totalUnits -> " ) + global::haxe.lang.Runtime.toString(((object) (totalUnits) )) ) + " extraDeadUnitsCount -> " ) + global::haxe.lang.Runtime.toString(((object) (this.extraDeadUnitsCount) )) ) + " extraUnitsRetreatedCount -> " ) + global::haxe.lang.Runtime.toString(((object) (this.extraUnitsRetreatedCount) )) ) + " extraUnitsCount -> " ) + global::haxe.lang.Runtime.toString(((object) (this.extraUnitsCount) )) ), 0.0, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"checkDone", "evtedor.battle.Squad", "Squad.hx"}, new int[]{1981972957}, new double[]{((double) (515) )}));
				if (( ( totalDestroyedCount == totalUnits ) && ( totalExtraDestroyedCount == this.extraUnitsCount ) )) {
					this.done = true;
					// squadKilled is reached at most once per squad because of the done check at
					// the top.
					global::evtedor.battle.State.instance.mode.squadKilled();
				}
				
			}
		}
		
		
		/// <summary>
		/// Returns up to four targets near the squad leader, cached for the current
		/// State.instance.time. When nothing is found it returns null without updating the cache,
		/// so the next call in the same tick queries again.
		/// </summary>
		public virtual global::evtedor.battle.entities.IBattleMember[] getTargets()
		{
			unchecked
			{
				global::evtedor.battle.Squad _gthis = this;
				if (( this.targetsUpdatedAt == global::evtedor.battle.State.instance.time )) {
					return this.targets;
				}
				
				// A missing or dead leader is replaced by the living attacker of this squad with
				// the most health. Since the old leader's health is 0 or below, any living unit
				// replaces it.
				if (( ( this.leader == null ) || ( this.leader.health <= 0 ) )) {
					global::evtedor.battle.UnitCollection collection = global::evtedor.battle.State.instance.attackers;
					int count = collection.count;
					global::evtedor.battle.entities.Unit[] array = collection.units;
					int index = 0;
					while (( index < count )) {
						global::evtedor.battle.entities.Unit unit = array[index];
						 ++ index;
						if (( ( ((object) (unit.squad) ) != ((object) (this) ) ) || ( unit.health <= 0 ) )) {
							continue;
						}
						
						if (( (this.leader == null) || ( unit.health > this.leader.health ) )) {
							this.leader = unit;
						}
						
					}
					
				}
				
				// range and the used count live in one-element arrays shared with both callbacks.
				// The second query reads range[0] after the first has run, so any change made by
				// the first callback applies to it.
				int[] range = new int[]{64000000};
				int closestTargetsCount = 4;
				global::evtedor.battle.entities.IBattleMember[] closestTargets = new global::evtedor.battle.entities.IBattleMember[closestTargetsCount];
				int[] closestTargetsDist = new int[closestTargetsCount];
				{
					int i = 0;
					while (( i < closestTargetsCount )) {
						closestTargets[i] = default(global::evtedor.battle.entities.IBattleMember);
						closestTargetsDist[i] = range[0];
						i++;
					}
					
				}
				
				int[] closestTargetsUsed = new int[1];
				global::evtedor.battle.State.instance.objects.query(this.leader.posX, this.leader.posY, range[0], new global::evtedor.battle.Squad_getTargets_553__Fun(range, closestTargetsUsed, closestTargetsDist, closestTargets, _gthis), null);
				global::evtedor.battle.State.instance.defenders.query(this.leader.posX, this.leader.posY, range[0], new global::evtedor.battle.Squad_getTargets_577__Fun(range, closestTargetsUsed, closestTargetsDist, closestTargets, _gthis), null);
				// The callbacks can count more candidates than the four slots, so the count is
				// clamped before copying.
				if (( closestTargetsCount < closestTargetsUsed[0] )) {
					closestTargetsUsed[0] = closestTargetsCount;
				}
				
				if (( closestTargetsUsed[0] <= 0 )) {
					return null;
				}
				
				// A new array of exactly the used length is made each time. Arrays returned
				// earlier are not modified by this method.
				this.targets = new global::evtedor.battle.entities.IBattleMember[closestTargetsUsed[0]];
				global::System.Array.Copy(closestTargets, 0, this.targets, 0, closestTargetsUsed[0]);
				this.targetsUpdatedAt = global::evtedor.battle.State.instance.time;
				return this.targets;
			}
		}
		
		
		/// <summary>
		/// Looks up the level def for unitsLevel and reports whether it has a spawnedUnitsDef.
		/// </summary>
		public virtual bool containSpawnUnits()
		{
			unchecked
			{
				global::evtedor.battle.UnitLevelDef levelDef = ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.unitsDef.levels) )) ).get(this.unitsLevel)) );
				return ! (( levelDef.spawnedUnitsDef == null ) );
			}
		}
		
		
		/// <summary>
		/// Flattens the level's spawn list into one id per spawned unit: entries {a, 2} and {b, 1}
		/// give [a, a, b]. When the level spawns nothing, the result is an empty array.
		/// </summary>
		public virtual global::haxe.root.Array getSpawnedUnitsId()
		{
			unchecked
			{
				global::haxe.root.Array result = new global::haxe.root.Array(new object[]{});
				if (( ! (this.containSpawnUnits()) )) {
					return result;
				}
				
				int index = 0;
				global::haxe.root.Array arr = ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.unitsDef.levels) )) ).get(this.unitsLevel)) ).spawnedUnitsDef.spawnedUnitsDef;
				while (( index < arr.length )) {
					global::evtedor.battle.SpawnedUnitDef spawnDef = ((global::evtedor.battle.SpawnedUnitDef) (arr.__get(index)) );
					 ++ index;
					int k = 0;
					int l = spawnDef.unitCount;
					while (( k < l )) {
						k++;
						result.push(((object) (spawnDef.unitId) ));
					}
					
				}
				
				return result;
			}
		}
		
		
		public virtual void extraUnitsSpawned()
		{
			unchecked
			{
				this.spawnCounter++;
			}
		}
		
		
		/// <summary>
		/// Returns the fraction of the squad's spawn budget left. Storage is spawnCount for each
		/// regular unit, and the result is 1 - min(spawnCounter / storage, 1). With spawnCount 3, 4
		/// units and spawnCounter 3, it is 1 - 3 / 12 = 0.75; it never drops below 0.
		/// </summary>
		public virtual double getSpawnStorageLevel()
		{
			unchecked
			{
				if (( ! (this.containSpawnUnits()) )) {
					return 0.0;
				}
				
				int storage = ( ((global::evtedor.battle.UnitLevelDef) (((global::haxe.ds.IntMap) (((object) (this.unitsDef.levels) )) ).get(this.unitsLevel)) ).spawnedUnitsDef.spawnCount * this.unitsCount );
				return ( 1.0 - global::System.Math.Min(( ( ((double) (this.spawnCounter) ) / ((double) (storage)) )), ((double) (1) )) );
			}
		}
		
		
		/// <summary>
		/// Reflection setter for numeric values, chosen by the field-name hash. The double is
		/// truncated to int, so 2.9 stores 2. Unknown hashes go to the base class.
		/// </summary>
		public override double __hx_setField_f(string field, int hash, double value, bool handleProperties)
		{
			unchecked
			{
				switch (hash) {
					case 1381145516:
					{
						this.targetsUpdatedAt = ((int) (value) );
						return value;
					}
					
					
					case 30567898:
					{
						this.initialHeroHealth = ((int) (value) );
						return value;
					}
					
					
					case 157223990:
					{
						this.heroHealth = ((int) (value) );
						return value;
					}
					
					
					case 989654942:
					{
						this.deployedTotal = ((int) (value) );
						return value;
					}
					
					
					case 1021119976:
					{
						this.deployedDone = ((int) (value) );
						return value;
					}
					
					
					case 1898832041:
					{
						this.deployedCount = ((int) (value) );
						return value;
					}
					
					
					case 23515:
					{
						this.id = ((int) (value) );
						return value;
					}
					
					
					case 1998747356:
					{
						this.extId = ((int) (value) );
						return value;
					}
					
					
					case 1405716885:
					{
						this.unitsLevel = ((int) (value) );
						return value;
					}
					
					
					case 1746221736:
					{
						this.extraUnitsRetreatedCount = ((int) (value) );
						return value;
					}
					
					
					case 1524138377:
					{
						this.retreatedCount = ((int) (value) );
						return value;
					}
					
					
					case 942066516:
					{
						this.extraDeadUnitsCount = ((int) (value) );
						return value;
					}
					
					
					case 1938505892:
					{
						this.deadUnitsCount = ((int) (value) );
						return value;
					}
					
					
					case 303485835:
					{
						this.deadCount = ((int) (value) );
						return value;
					}
					
					
					case 1639852944:
					{
						this.extraUnitsCount = ((int) (value) );
						return value;
					}
					
					
					case 1359231595:
					{
						this.totalCount = ((int) (value) );
						return value;
					}
					
					
					case 734640352:
					{
						this.unitsCount = ((int) (value) );
						return value;
					}
					
					
					case 1393837569:
					{
						this.spawnCounter = ((int) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField_f(field, hash, value, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Reflection setter for any value. Ints go through Runtime.toInt and bools through
		/// Runtime.toBool; reference fields are cast directly, so a value of another type fails the
		/// cast.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			unchecked
			{
				switch (hash) {
					case 376273673:
					{
						this.leader = ((global::evtedor.battle.entities.Unit) (value) );
						return value;
					}
					
					
					case 141030402:
					{
						this.targets = ((global::evtedor.battle.entities.IBattleMember[]) (value) );
						return value;
					}
					
					
					case 1381145516:
					{
						this.targetsUpdatedAt = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 30567898:
					{
						this.initialHeroHealth = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 397861903:
					{
						this.initialUnitHealths = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 587631278:
					{
						this.unitHealthes = ((global::haxe.IMap) (value) );
						return value;
					}
					
					
					case 157223990:
					{
						this.heroHealth = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 42742990:
					{
						this.flare = ((global::evtedor.battle.Flare) (value) );
						return value;
					}
					
					
					case 218058194:
					{
						this.selfdeployed = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1114501250:
					{
						this.done = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 730438686:
					{
						this.deployTimer = ((global::evtedor.battle._Scheduler.TimeoutEvent) (value) );
						return value;
					}
					
					
					case 989654942:
					{
						this.deployedTotal = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1021119976:
					{
						this.deployedDone = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1898832041:
					{
						this.deployedCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1989956869:
					{
						this.squadStats = ((global::evtedor.battle.SquadStats) (value) );
						return value;
					}
					
					
					case 1076529361:
					{
						this.heroDiedAt = ((global::evtedor.battle.Vec2) (value) );
						return value;
					}
					
					
					case 10901062:
					{
						this.deployed = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1903054805:
					{
						this.savedUnitHealthes = ((global::haxe.root.Array) (value) );
						return value;
					}
					
					
					case 281813350:
					{
						this.deployDir = ((global::evtedor.battle.Vec2) (value) );
						return value;
					}
					
					
					case 1117325906:
					{
						this.startPos = ((global::evtedor.battle.Vec2) (value) );
						return value;
					}
					
					
					case 282411437:
					{
						this.deployPos = ((global::evtedor.battle.Vec2) (value) );
						return value;
					}
					
					
					case 23515:
					{
						this.id = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1998747356:
					{
						this.extId = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1405716885:
					{
						this.unitsLevel = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1746221736:
					{
						this.extraUnitsRetreatedCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1524138377:
					{
						this.retreatedCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 942066516:
					{
						this.extraDeadUnitsCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1938505892:
					{
						this.deadUnitsCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 303485835:
					{
						this.deadCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1639852944:
					{
						this.extraUnitsCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1359231595:
					{
						this.totalCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 734640352:
					{
						this.unitsCount = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 1393837569:
					{
						this.spawnCounter = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						return value;
					}
					
					
					case 343070614:
					{
						this.unitsDef = ((global::evtedor.battle.UnitDef) (value) );
						return value;
					}
					
					
					case 1195217901:
					{
						this.heroTaken = global::haxe.lang.Runtime.toBool(value);
						return value;
					}
					
					
					case 1158363130:
					{
						this.hero = ((global::evtedor.battle.HeroState) (value) );
						return value;
					}
					
					
					default:
					{
						return base.__hx_setField(field, hash, value, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Reflection getter. Method hashes return a Closure bound to this instance, field hashes
		/// return the current value, and allDead is evaluated on each read.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			unchecked
			{
				switch (hash) {
					case 1596825006:
					{
						return new global::haxe.lang.Closure(this, "getSpawnStorageLevel", 1596825006);
					}
					
					
					case 1877611611:
					{
						return new global::haxe.lang.Closure(this, "extraUnitsSpawned", 1877611611);
					}
					
					
					case 2019507750:
					{
						return new global::haxe.lang.Closure(this, "getSpawnedUnitsId", 2019507750);
					}
					
					
					case 1502272040:
					{
						return new global::haxe.lang.Closure(this, "containSpawnUnits", 1502272040);
					}
					
					
					case 1472821772:
					{
						return new global::haxe.lang.Closure(this, "getTargets", 1472821772);
					}
					
					
					case 376273673:
					{
						return ((global::evtedor.battle.entities.Unit) (this.leader) );
					}
					
					
					case 141030402:
					{
						return ((global::evtedor.battle.entities.IBattleMember[]) (this.targets) );
					}
					
					
					case 1381145516:
					{
						return this.targetsUpdatedAt;
					}
					
					
					case 374192490:
					{
						return new global::haxe.lang.Closure(this, "checkDone", 374192490);
					}
					
					
					case 348456514:
					{
						return new global::haxe.lang.Closure(this, "unitRetreated", 348456514);
					}
					
					
					case 106870061:
					{
						return new global::haxe.lang.Closure(this, "updateUnit", 106870061);
					}
					
					
					case 1569098328:
					{
						return new global::haxe.lang.Closure(this, "getHeroRelativeHealth", 1569098328);
					}
					
					
					case 850763585:
					{
						return new global::haxe.lang.Closure(this, "cancelDeploy", 850763585);
					}
					
					
					case 1114650671:
					{
						return new global::haxe.lang.Closure(this, "drop", 1114650671);
					}
					
					
					case 821412613:
					{
						return new global::haxe.lang.Closure(this, "dropExtraUnit", 821412613);
					}
					
					
					case 1933865555:
					{
						return new global::haxe.lang.Closure(this, "dropUnit", 1933865555);
					}
					
					
					case 1837295143:
					{
						return new global::haxe.lang.Closure(this, "deploy", 1837295143);
					}
					
					
					case 643519025:
					{
						return new global::haxe.lang.Closure(this, "tryRemoveDeploymentMark", 643519025);
					}
					
					
					case 1387100284:
					{
						return new global::haxe.lang.Closure(this, "get_allDead", 1387100284);
					}
					
					
					case 1286805605:
					{
						return this.allDead;
					}
					
					
					case 30567898:
					{
						return this.initialHeroHealth;
					}
					
					
					case 397861903:
					{
						return ((global::haxe.root.Array) (this.initialUnitHealths) );
					}
					
					
					case 587631278:
					{
						return ((global::haxe.IMap) (this.unitHealthes) );
					}
					
					
					case 157223990:
					{
						return this.heroHealth;
					}
					
					
					case 42742990:
					{
						return ((global::evtedor.battle.Flare) (this.flare) );
					}
					
					
					case 218058194:
					{
						return this.selfdeployed;
					}
					
					
					case 1114501250:
					{
						return this.done;
					}
					
					
					case 730438686:
					{
						return ((global::evtedor.battle._Scheduler.TimeoutEvent) (this.deployTimer) );
					}
					
					
					case 989654942:
					{
						return this.deployedTotal;
					}
					
					
					case 1021119976:
					{
						return this.deployedDone;
					}
					
					
					case 1898832041:
					{
						return this.deployedCount;
					}
					
					
					case 1989956869:
					{
						return ((global::evtedor.battle.SquadStats) (this.squadStats) );
					}
					
					
					case 1076529361:
					{
						return ((global::evtedor.battle.Vec2) (this.heroDiedAt) );
					}
					
					
					case 10901062:
					{
						return this.deployed;
					}
					
					
					case 1903054805:
					{
						return ((global::haxe.root.Array) (this.savedUnitHealthes) );
					}
					
					
					case 281813350:
					{
						return ((global::evtedor.battle.Vec2) (this.deployDir) );
					}
					
					
					case 1117325906:
					{
						return ((global::evtedor.battle.Vec2) (this.startPos) );
					}
					
					
					case 282411437:
					{
						return ((global::evtedor.battle.Vec2) (this.deployPos) );
					}
					
					
					case 23515:
					{
						return this.id;
					}
					
					
					case 1998747356:
					{
						return this.extId;
					}
					
					
					case 1405716885:
					{
						return this.unitsLevel;
					}
					
					
					case 1746221736:
					{
						return this.extraUnitsRetreatedCount;
					}
					
					
					case 1524138377:
					{
						return this.retreatedCount;
					}
					
					
					case 942066516:
					{
						return this.extraDeadUnitsCount;
					}
					
					
					case 1938505892:
					{
						return this.deadUnitsCount;
					}
					
					
					case 303485835:
					{
						return this.deadCount;
					}
					
					
					case 1639852944:
					{
						return this.extraUnitsCount;
					}
					
					
					case 1359231595:
					{
						return this.totalCount;
					}
					
					
					case 734640352:
					{
						return this.unitsCount;
					}
					
					
					case 1393837569:
					{
						return this.spawnCounter;
					}
					
					
					case 343070614:
					{
						return ((global::evtedor.battle.UnitDef) (this.unitsDef) );
					}
					
					
					case 1195217901:
					{
						return this.heroTaken;
					}
					
					
					case 1158363130:
					{
						return ((global::evtedor.battle.HeroState) (this.hero) );
					}
					
					
					default:
					{
						return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Numeric reflection getter covering only the int fields, each widened to double.
		/// </summary>
		public override double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties)
		{
			unchecked
			{
				switch (hash) {
					case 1381145516:
					{
						return ((double) (this.targetsUpdatedAt) );
					}
					
					
					case 30567898:
					{
						return ((double) (this.initialHeroHealth) );
					}
					
					
					case 157223990:
					{
						return ((double) (this.heroHealth) );
					}
					
					
					case 989654942:
					{
						return ((double) (this.deployedTotal) );
					}
					
					
					case 1021119976:
					{
						return ((double) (this.deployedDone) );
					}
					
					
					case 1898832041:
					{
						return ((double) (this.deployedCount) );
					}
					
					
					case 23515:
					{
						return ((double) (this.id) );
					}
					
					
					case 1998747356:
					{
						return ((double) (this.extId) );
					}
					
					
					case 1405716885:
					{
						return ((double) (this.unitsLevel) );
					}
					
					
					case 1746221736:
					{
						return ((double) (this.extraUnitsRetreatedCount) );
					}
					
					
					case 1524138377:
					{
						return ((double) (this.retreatedCount) );
					}
					
					
					case 942066516:
					{
						return ((double) (this.extraDeadUnitsCount) );
					}
					
					
					case 1938505892:
					{
						return ((double) (this.deadUnitsCount) );
					}
					
					
					case 303485835:
					{
						return ((double) (this.deadCount) );
					}
					
					
					case 1639852944:
					{
						return ((double) (this.extraUnitsCount) );
					}
					
					
					case 1359231595:
					{
						return ((double) (this.totalCount) );
					}
					
					
					case 734640352:
					{
						return ((double) (this.unitsCount) );
					}
					
					
					case 1393837569:
					{
						return ((double) (this.spawnCounter) );
					}
					
					
					default:
					{
						return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
					}
				}
				
			}
		}
		
		
		/// <summary>
		/// Calls a method by hash with arguments unpacked from dynargs in declaration order.
		/// Methods without a result break out of the switch and return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, object[] dynargs)
		{
			unchecked
			{
				switch (hash) {
					case 1596825006:
					{
						return ((double) (this.getSpawnStorageLevel()) );
					}
					
					
					case 1877611611:
					{
						this.extraUnitsSpawned();
						break;
					}
					
					
					case 2019507750:
					{
						return ((global::haxe.root.Array) (this.getSpawnedUnitsId()) );
					}
					
					
					case 1502272040:
					{
						return this.containSpawnUnits();
					}
					
					
					case 1472821772:
					{
						return ((global::evtedor.battle.entities.IBattleMember[]) (this.getTargets()) );
					}
					
					
					case 374192490:
					{
						this.checkDone();
						break;
					}
					
					
					case 348456514:
					{
						this.unitRetreated(((global::evtedor.battle.entities.Unit) (dynargs[0]) ));
						break;
					}
					
					
					case 106870061:
					{
						this.updateUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
						break;
					}
					
					
					case 1569098328:
					{
						return ((double) (this.getHeroRelativeHealth()) );
					}
					
					
					case 850763585:
					{
						this.cancelDeploy();
						break;
					}
					
					
					case 1114650671:
					{
						this.drop(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[4])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[5])) ));
						break;
					}
					
					
					case 821412613:
					{
						return ((global::evtedor.battle.entities.Unit) (this.dropExtraUnit(((global::evtedor.battle.entities.Unit) (dynargs[0]) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((global::evtedor.battle.UnitDef) (dynargs[3]) ), ((global::evtedor.battle.UnitStats) (dynargs[4]) ))) );
					}
					
					
					case 1933865555:
					{
						return ((global::evtedor.battle.entities.Unit) (this.dropUnit(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ), ((global::evtedor.battle.UnitDef) (dynargs[4]) ), ((global::evtedor.battle.UnitStats) (dynargs[5]) ), ((global::evtedor.battle.entities.Unit) (dynargs[6]) ), global::haxe.lang.Runtime.toBool(dynargs[7]))) );
					}
					
					
					case 1837295143:
					{
						this.deploy(((int) (global::haxe.lang.Runtime.toInt(dynargs[0])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[2])) ), ((int) (global::haxe.lang.Runtime.toInt(dynargs[3])) ));
						break;
					}
					
					
					case 643519025:
					{
						this.tryRemoveDeploymentMark();
						break;
					}
					
					
					case 1387100284:
					{
						return this.allDead;
					}
					
					
					default:
					{
						return base.__hx_invokeField(field, hash, dynargs);
					}
				}
				
				return null;
			}
		}
		
		
		/// <summary>
		/// Lists member names for reflection, then appends the base class's names.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			unchecked
			{
				baseArr.push("leader");
				baseArr.push("targets");
				baseArr.push("targetsUpdatedAt");
				baseArr.push("allDead");
				baseArr.push("initialHeroHealth");
				baseArr.push("initialUnitHealths");
				baseArr.push("deployDone");
				baseArr.push("unitHealthes");
				baseArr.push("heroHealth");
				baseArr.push("flare");
				baseArr.push("selfdeployed");
				baseArr.push("done");
				baseArr.push("deployTimer");
				baseArr.push("deployedTotal");
				baseArr.push("deployedDone");
				baseArr.push("deployedCount");
				baseArr.push("squadStats");
				baseArr.push("heroDiedAt");
				baseArr.push("deployed");
				baseArr.push("savedUnitHealthes");
				baseArr.push("deployDir");
				baseArr.push("startPos");
				baseArr.push("deployPos");
				baseArr.push("id");
				baseArr.push("extId");
				baseArr.push("unitsLevel");
				baseArr.push("extraUnitsRetreatedCount");
				baseArr.push("retreatedCount");
				baseArr.push("extraDeadUnitsCount");
				baseArr.push("deadUnitsCount");
				baseArr.push("deadCount");
				baseArr.push("extraUnitsCount");
				baseArr.push("totalCount");
				baseArr.push("unitsCount");
				baseArr.push("spawnCounter");
				baseArr.push("unitsDef");
				baseArr.push("heroTaken");
				baseArr.push("hero");
				base.__hx_getFields(baseArr);
			}
		}
		
		
		/// <summary>
		/// Regular units in the squad, hero excluded. It multiplies the deploy cost, the spawn
		/// storage and the deployedTotal spawn term.
		/// </summary>
		public  int unitsCount;
		
		/// <summary>
		/// unitsCount plus one for a living hero. checkDone uses it as the total unless
		/// State.instance.retreat is set.
		/// </summary>
		public  int totalCount;
		
		/// <summary>
		/// Units dropped with an owner unit. dropExtraUnit raises it before each drop.
		/// </summary>
		public  int extraUnitsCount;
		
		/// <summary>
		/// Own units reported dead, hero included.
		/// </summary>
		public  int deadCount;
		
		/// <summary>
		/// Own non-hero units reported dead.
		/// </summary>
		public  int deadUnitsCount;
		
		public  int extraDeadUnitsCount;
		
		public  int retreatedCount;
		
		public  int extraUnitsRetreatedCount;
		
		public  int unitsLevel;
		
		/// <summary>
		/// Id from the squad state. Health is recorded by updateUnit only when it is 0 or more.
		/// </summary>
		public  int extId;
		
		/// <summary>
		/// Squad id given by the caller. It is passed to the flare and effects and written in the
		/// trace.
		/// </summary>
		public  int id;
		
		/// <summary>
		/// Spawns used or lost. It grows through extraUnitsSpawned and through the unspent spawns
		/// of dead units.
		/// </summary>
		public  int spawnCounter;
		
		/// <summary>
		/// Edge point chosen by deploy. Later deploys keep 2 * arcLen away from its projection on
		/// their own edge.
		/// </summary>
		public  global::evtedor.battle.Vec2 deployPos;
		
		/// <summary>
		/// Where units begin: deployPos, or a point behind it for self-deployed units. Regular
		/// self-deployed units also retreat to it.
		/// </summary>
		public  global::evtedor.battle.Vec2 startPos;
		
		/// <summary>
		/// Perpendicular of the deploy edge, as long as the edge itself. It is used as a direction
		/// after dividing by its rounded length.
		/// </summary>
		public  global::evtedor.battle.Vec2 deployDir;
		
		public  bool selfdeployed;
		
		public  bool done;
		
		/// <summary>
		/// Pending deploy timeout, held so that cancelDeploy can clear it.
		/// </summary>
		public  global::evtedor.battle._Scheduler.TimeoutEvent deployTimer;
		
		/// <summary>
		/// Ownerless units created by dropUnit.
		/// </summary>
		public  int deployedCount;
		
		/// <summary>
		/// Compared with deployedTotal by tryRemoveDeploymentMark. This class changes it only
		/// through reflection.
		/// </summary>
		public  int deployedDone;
		
		public  int deployedTotal;
		
		public  global::evtedor.battle.Flare flare;
		
		public  global::haxe.root.Array savedUnitHealthes;
		
		public  bool deployed;
		
		public  global::evtedor.battle.Vec2 heroDiedAt;
		
		public  global::evtedor.battle.SquadStats squadStats;
		
		public  int heroHealth;
		
		public  global::evtedor.battle.HeroState hero;
		
		public  bool heroTaken;
		
		/// <summary>
		/// Last recorded health per own non-hero unit id, clamped at 0.
		/// </summary>
		public  global::haxe.IMap unitHealthes;
		
		public  global::haxe.root.Array initialUnitHealths;
		
		public  int initialHeroHealth;
		
		/// <summary>
		/// Time of the last non-empty getTargets result, or -1 before any.
		/// </summary>
		public  int targetsUpdatedAt;
		
		public  global::evtedor.battle.entities.IBattleMember[] targets;
		
		/// <summary>
		/// Unit whose position centres the getTargets queries. It is replaced when missing or dead.
		/// </summary>
		public  global::evtedor.battle.entities.Unit leader;
		
		public  global::evtedor.battle.UnitDef unitsDef;
	}
}
