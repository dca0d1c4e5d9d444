namespace evtedor.modules
{
	/// <summary>
	/// A grid over a location's build contour that keeps, for each cell, the side of the largest
	/// square item (up to 8) that fits with its lower corner there; 0 is an occupied cell or one
	/// outside the contour. Used to find free room for items the rules place themselves.
	/// </summary>
	public class MapObstaclesController : global::haxe.lang.HxObject
	{
		public static int maxItemSize;
		
		static MapObstaclesController()
		{
			global::evtedor.modules.MapObstaclesController.maxItemSize = 8;
		}
		
		
		public MapObstaclesController(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public MapObstaclesController(global::haxe.root.Array contour)
		{
			global::evtedor.modules.MapObstaclesController.__hx_ctor_rambo_modules_MapObstaclesController(this, contour);
		}
		
		
		protected static void __hx_ctor_rambo_modules_MapObstaclesController(global::evtedor.modules.MapObstaclesController __hx_this, global::haxe.root.Array contour)
		{
			int minX = 0;
			int minY = 0;
			int maxX = 0;
			int maxY = 0;
			int i = 0;
			while (( i < contour.length ))
			{
				object vertex = contour.__get(i);
				int vx = ((int) (global::haxe.lang.Runtime.getField_f(vertex, "x", 120, true)) );
				int vy = ((int) (global::haxe.lang.Runtime.getField_f(vertex, "y", 121, true)) );
				if (( ( i == 0 ) || ( vx < minX ) )) minX = vx;
				if (( ( i == 0 ) || ( vy < minY ) )) minY = vy;
				if (( ( i == 0 ) || ( vx > maxX ) )) maxX = vx;
				if (( ( i == 0 ) || ( vy > maxY ) )) maxY = vy;
				i++;
			}
			
			__hx_this.zeroX = -(minX);
			__hx_this.zeroY = -(minY);
			__hx_this.width = ( maxX - minX );
			__hx_this.height = ( maxY - minY );
			__hx_this.worldMap = new int[( __hx_this.width * __hx_this.height )];
			global::haxe.root.Array<object> outside = new global::haxe.root.Array<object>(new object[]{});
			int mapX = 0;
			while (( mapX < __hx_this.width ))
			{
				int mapY = 0;
				while (( mapY < __hx_this.height ))
				{
					if (global::evtedor.modules.MapObstaclesController.isInContour(( mapX - __hx_this.zeroX ), ( mapY - __hx_this.zeroY ), contour))
					{
						__hx_this.worldMap[( ( mapX * __hx_this.height ) + mapY )] = __hx_this.fitSize(mapX, mapY, global::evtedor.modules.MapObstaclesController.maxItemSize);
					}
					else
					{
						outside.push(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{( mapX - __hx_this.zeroX ), ( mapY - __hx_this.zeroY )}));
					}
					
					mapY++;
				}
				
				mapX++;
			}
			
			// Cells outside the contour block like one-cell items, so the cells next to them get
			// smaller sizes too.
			int j = 0;
			while (( j < outside.length ))
			{
				object point = outside.__get(j++);
				__hx_this.addItemToWorldMap(((int) (global::haxe.lang.Runtime.getField_f(point, "x", 120, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(point, "y", 121, true)) ), 1);
			}
			
		}
		
		
		public int zeroX;
		
		public int zeroY;
		
		public int width;
		
		public int height;
		
		public int[] worldMap;
		
		/// <summary>
		/// True when the cell lies on the inner side of every edge of the convex contour; the
		/// corner tested depends on the edge direction, so cells along the border count once.
		/// </summary>
		public static bool isInContour(int x, int y, global::haxe.root.Array contour)
		{
			int count = contour.length;
			int i = 0;
			while (( i < count ))
			{
				object point = contour.__get(i);
				object prevPoint = contour.__get(( ( ( i + count ) - 1 ) % count ));
				i++;
				int px = ((int) (global::haxe.lang.Runtime.getField_f(prevPoint, "x", 120, true)) );
				int py = ((int) (global::haxe.lang.Runtime.getField_f(prevPoint, "y", 121, true)) );
				int dx = ( ((int) (global::haxe.lang.Runtime.getField_f(point, "x", 120, true)) ) - px );
				int dy = ( ((int) (global::haxe.lang.Runtime.getField_f(point, "y", 121, true)) ) - py );
				int ax = ( ( x + ( (( -(dy) > 0 )) ? (1) : (0) ) ) - px );
				int ay = ( ( y + ( (( dx > 0 )) ? (1) : (0) ) ) - py );
				if (( ( ( ax * dy ) - ( ay * dx ) ) < 0 ))
				{
					return false;
				}
				
			}
			
			return true;
		}
		
		
		public virtual int fitSize(int mapX, int mapY, int size)
		{
			int result = size;
			if (( ( this.width - mapX ) < result )) result = ( this.width - mapX );
			if (( ( this.height - mapY ) < result )) result = ( this.height - mapY );
			return result;
		}
		
		
		/// <summary>
		/// Marks the item's square as occupied and shrinks the sizes of the cells below and to the
		/// left whose squares now reach into it.
		/// </summary>
		public virtual void addItemToWorldMap(int x, int y, int size)
		{
			int baseX = ( x + this.zeroX );
			int baseY = ( y + this.zeroY );
			int bx = ( size - 1 );
			while (( bx >= -(global::evtedor.modules.MapObstaclesController.maxItemSize) ))
			{
				int by = ( size - 1 );
				while (( by >= -(global::evtedor.modules.MapObstaclesController.maxItemSize) ))
				{
					int mapX = ( bx + baseX );
					int mapY = ( by + baseY );
					if (( ( mapX >= 0 ) && ( mapY >= 0 ) && ( mapX < this.width ) && ( mapY < this.height ) ))
					{
						int index = ( ( mapX * this.height ) + mapY );
						if (( ( bx >= 0 ) && ( by >= 0 ) ))
						{
							this.worldMap[index] = 0;
						}
						else if (( this.worldMap[index] > 0 ))
						{
							int distance = ( (( -(bx) > -(by) )) ? (-(bx)) : (-(by)) );
							this.worldMap[index] = this.fitSize(mapX, mapY, ( (( this.worldMap[index] < distance )) ? (this.worldMap[index]) : (distance) ));
						}
						
					}
					
					by--;
				}
				
				bx--;
			}
			
		}
		
		
		public virtual bool isVacantPlace(int x, int y, int size)
		{
			int mapX = ( x + this.zeroX );
			int mapY = ( y + this.zeroY );
			if (( ( mapX < 0 ) || ( mapY < 0 ) || ( mapX >= this.width ) || ( mapY >= this.height ) ))
			{
				return false;
			}
			
			return ( this.worldMap[( ( mapX * this.height ) + mapY )] >= size );
		}
		
		
		/// <summary>
		/// The free place for a square of the given side nearest to the point, searched ring by
		/// ring around it; the coords {x, y} of its lower corner, or null when the map has none.
		/// </summary>
		public virtual object getNearestFreeRect(int pointX, int pointY, int size)
		{
			int maxRadius = ( (( this.width > this.height )) ? (this.width) : (this.height) );
			int radius = 0;
			while (( radius <= maxRadius ))
			{
				int dx = -(radius);
				while (( dx <= radius ))
				{
					int dy = -(radius);
					while (( dy <= radius ))
					{
						// Only the ring at this radius; the inner cells were tried before.
						if (( ( ( dx == -(radius) ) || ( dx == radius ) || ( dy == -(radius) ) || ( dy == radius ) ) && this.isVacantPlace(( pointX + dx ), ( pointY + dy ), size) ))
						{
							return new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{120, 121}, new double[]{( pointX + dx ), ( pointY + dy )});
						}
						
						dy++;
					}
					
					dx++;
				}
				
				radius++;
			}
			
			return null;
		}
		
	}
}
