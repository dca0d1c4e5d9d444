/*
 * Keeps a grid of which cells of a contour-bounded map are free for square items and mirrors it
 * into a point-filtered texture. Each byte holds the side of the largest free square whose
 * lowest-x, lowest-y corner is that cell, capped at eight and by the map edge; zero means occupied
 * or outside the contour. Callers pass world coordinates, which are shifted to grid indices by the
 * negated contour minimum. The add and remove methods keep the values current, while the vacancy
 * and nearest-place queries only read them.
 */
using System;
using System.Linq;
using Elravan.Log;
using lanvetor.rambo.vector;
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Models
{
  public class ObstaclesController
  {
    public static readonly Color AvailableColor = Converter.HexToColor(0xff3f03);
    public static readonly Color UnavailableColor = Color.black;

    /// <summary>
    /// One eighth of the gap between the two colours, so a cell's pixel steps from black at value 0
    /// to the available colour at value 8.
    /// </summary>
    private readonly Color _colorStep;
    private const int _maxItemSize = 8;
    private int _mapWidth;
    private int _mapHeight;
    /// <summary>
    /// Grid index minus world coordinate, e.g. a contour starting at x = -20 gives _zeroX = 20, so
    /// world x -20 is column 0.
    /// </summary>
    private int _zeroX;
    private int _zeroY;
    private Vector[] _contour;

    private byte[,] _worldMap;

    public ObstaclesController(Vector[] contour)
    {
      _colorStep = (AvailableColor - UnavailableColor) / _maxItemSize;

      var minPoint = new Vector3(contour.Min(vertex => vertex.x), 0, contour.Min(vertex => vertex.y));
      var maxPoint = new Vector3(contour.Max(vertex => vertex.x), 0, contour.Max(vertex => vertex.y));

      Bounds = new Bounds((maxPoint + minPoint) / 2, maxPoint - minPoint);

      _contour = contour;
      _mapWidth = Mathf.RoundToInt(Bounds.size.x);
      _mapHeight = Mathf.RoundToInt(Bounds.size.z);
      _zeroX = -(int)minPoint.x;
      _zeroY = -(int)minPoint.z;

      _worldMap = new byte[_mapWidth, _mapHeight];
      
      // Texture sides are rounded up to powers of two, e.g. a 100 by 60 map gets a 128 by 64
      // texture; only the lower-left map-sized part carries grid data.
      var widthPOT = GetNearestPOT(_mapWidth);
      var heightPOT = GetNearestPOT(_mapHeight);
      
      Bitmap = new Texture2D(widthPOT, heightPOT, TextureFormat.RGB24, false);
      Bitmap.wrapMode = TextureWrapMode.Clamp;
      Bitmap.filterMode = FilterMode.Point;

      Initialize();
    }

    public Texture2D Bitmap { get; private set; }
    public Bounds Bounds { get; private set; }

    public Vector2 GetZeroPoint()
    {
      return new Vector2(_zeroX, _zeroY);
    }

    private int GetNearestPOT(int value)
    {
      var result = 1;
      while (result < value)
        result *= 2;

      return result;
    }

    /// <summary>
    /// Out-of-range indices are caught and logged, not thrown, so callers near the grid edges write
    /// without bounds checks.
    /// </summary>
    private void SetPoint(byte[,] map, int x, int y, byte value, bool applyBitmap = true)
    {
      try
      {
        map[x, y] = value;

        if (applyBitmap)
          Bitmap.SetPixel(x, y, AvailableColor - (_maxItemSize - value) * _colorStep);
      }
      catch (Exception e)
      {
        Tracer.LogError(e.ToString() + " " + map.Length + " " + x + " " + y);
      }
    }

    private void Initialize()
    {
      var currTime = DateTime.Now;
      var colors = new Color32[Bitmap.width * Bitmap.height];

      for (var i = 0; i < colors.Length; i++)
        colors[i] = i % Bitmap.width < _mapWidth && i / Bitmap.width < _mapHeight ? AvailableColor : UnavailableColor;

      Bitmap.SetPixels32(colors);

      var zeroList = new System.Collections.Generic.List<Vector2>();

      for (var mapX = 0; mapX < _mapWidth; mapX++)
      {
        for (var mapY = 0; mapY < _mapHeight; mapY++)
        {
          // Inside cells get only the edge cap, e.g. cell (7,5) of a 10 by 10 grid gets min(3, 5,
          // 8) = 3; the outside cells later shrink their neighbours as one-cell items.
          if (IsInContour(mapX - _zeroX, mapY - _zeroY, _contour))
            SetPoint(_worldMap, mapX, mapY, (byte)Mathf.Min(_mapWidth - mapX, _mapHeight - mapY, _maxItemSize));
          else
          {
            zeroList.Add(new Vector2(mapX - _zeroX, mapY - _zeroY));
            SetPoint(_worldMap, mapX, mapY, 0);
          }
        }
      }

      // Done after the whole grid is filled, so later cells of the loop can't overwrite the
      // shrinking.
      foreach (var point in zeroList)
        AddItemToWorldMap(point, 1, false);

      Bitmap.Apply();

      Tracer.Log("Obstacles inited in " + (DateTime.Now - currTime).TotalMilliseconds + " ms");
    }

    /// <summary>
    /// Half-plane test against each edge from the previous vertex to the current one: the cell is
    /// outside as soon as it falls on the negative side of any edge. sx and sy choose which corner
    /// of the unit cell is tested, by the edge's direction.
    /// </summary>
    private bool IsInContour(int x, int y, Vector[] contour)
    {
      var count = contour.Length;

      for (var i = 0; i < count; i++)
      {
        var prevPointIndex = (i + count - 1) % count;

        var dx = contour[i].x - contour[prevPointIndex].x;
        var dy = contour[i].y - contour[prevPointIndex].y;

        var sx = -dy > 0 ? 1 : 0;
        var sy = dx > 0 ? 1 : 0;

        var ax = x + sx - contour[prevPointIndex].x;
        var ay = y + sy - contour[prevPointIndex].y;

        if (ax * dy - ay * dx < 0)
          return false;
      }

      return true;
    }

    /// <summary>
    /// The free place for a square of the given size closest to the point, searched in square
    /// rings of growing radius around it; within a ring the place nearest the point wins. False
    /// when no place on the map fits the size.
    /// </summary>
    public bool GetNearestFreeRect(int x, int y, int size, out Vector2 rectPos)
    {
      var mapX = x + _zeroX;
      var mapY = y + _zeroY;
      var maxRadius = Math.Max(_mapWidth, _mapHeight);

      for (var radius = 0; radius <= maxRadius; radius++)
      {
        var found = false;
        var bestDistance = float.MaxValue;
        var best = Vector2.zero;

        for (var dx = -radius; dx <= radius; dx++)
        {
          for (var dy = -radius; dy <= radius; dy++)
          {
            // Only the ring itself; the inside was searched at the smaller radii.
            if (Math.Abs(dx) != radius && Math.Abs(dy) != radius)
              continue;

            var checkX = mapX + dx;
            var checkY = mapY + dy;
            if (checkX < 0 || checkY < 0 || checkX >= _mapWidth || checkY >= _mapHeight || _worldMap[checkX, checkY] < size)
              continue;

            // Squared distance ranks the ring's candidates; the winner is returned in world
            // coordinates.
            var distance = dx * dx + dy * dy;
            if (distance < bestDistance)
            {
              bestDistance = distance;
              best = new Vector2(checkX - _zeroX, checkY - _zeroY);
              found = true;
            }
          }
        }

        if (found)
        {
          rectPos = best;
          return true;
        }
      }

      rectPos = Vector2.zero;
      return false;
    }

    public bool IsVacantPlace(int x, int y, int size, Vector2? originalCoords)
    {
      return IsVacantPlace(_worldMap, x, y, size, originalCoords);
    }

    /// <summary>
    /// When moving an item onto a place overlapping its own square, that square still reads as
    /// occupied. So every cell is checked, and zero cells pass only inside the original square;
    /// e.g. size 2 moved from (5,5) to (6,5) needs only (7,5) and (7,6) free. Otherwise the corner
    /// cell's value alone decides.
    /// </summary>
    private bool IsVacantPlace(byte[,] map, int x, int y, int size, Vector2? originalCoords)
    {
      var mapX = x + _zeroX;
      var mapY = y + _zeroY;

      if (originalCoords.HasValue)
      {
        var originalMapX = (int)originalCoords.Value.x + _zeroX;
        var originalMapY = (int)originalCoords.Value.y + _zeroY;

        if (mapX < (originalMapX + size) && mapX > (originalMapX - size) && mapY < (originalMapY + size) && mapY > (originalMapY - size))
        {
          for (var dx = 0; dx < size; dx++)
          {
            for (var dy = 0; dy < size; dy++)
            {
              var checkX = mapX + dx;
              var checkY = mapY + dy;

              if (checkX < 0 || checkY < 0 || checkX >= _mapWidth || checkY >= _mapHeight)
                return false;

              if (map[checkX, checkY] == 0)
              {
                if (checkX < originalMapX || checkX >= (originalMapX + size) || checkY < originalMapY || checkY >= (originalMapY + size))
                  return false;
              }
            }
          }

          return true;
        }
      }

      if (mapX < 0 || mapY < 0 || mapX >= _mapWidth || mapY >= _mapHeight)
        return false;

      return map[mapX, mapY] >= size;
    }

    /// <summary>
    /// Tests a copy of the grid with each exclude removed, its z holding the size, leaving the live
    /// grid and texture untouched.
    /// </summary>
    public bool IsVacantPlace(int x, int y, int size, Vector3[] excludes)
    {
      var map = (byte[,])_worldMap.Clone();

      foreach (var exclude in excludes)
        RemoveItemFromWorldMap(map, exclude, (int)exclude.z, false);

      return IsVacantPlace(map, x, y, size, null);
    }

    public void AddItemToWorldMap(Vector2 point, int size, bool applyBitmap = true)
    {
      AddItemToWorldMap(_worldMap, point, size, applyBitmap);
    }

    /// <summary>
    /// Zeroes the footprint, then caps cells up to eight to the left and below at their Chebyshev
    /// distance to it, so no square starting there reaches the item. E.g. a cell two columns left
    /// and one row below the corner is capped at max(2, 1) = 2.
    /// </summary>
    private void AddItemToWorldMap(byte[,] map, Vector2 point, int size, bool applyBitmap = true)
    {
      var zeroX = (int)point.x + _zeroX;
      var zeroY = (int)point.y + _zeroY;

      for (var bx = size - 1; bx >= -_maxItemSize; bx--)
      {
        for (var by = size - 1; by >= -_maxItemSize; by--)
        {
          var mapX = bx + zeroX;
          var mapY = by + zeroY;

          if (mapX >= 0 && mapY >= 0)
          {
            if (bx >= 0 && by >= 0)
              SetPoint(map, mapX, mapY, 0, applyBitmap);
            else
            {
              var value = map[mapX, mapY];

              if (value > 0)
              {
                var setValue = (byte)Math.Min(value, Math.Max(-bx, -by));

                SetPoint(map, mapX, mapY, (byte)Mathf.Min(_mapWidth - mapX, _mapHeight - mapY, setValue), applyBitmap);
              }
            }
          }
        }
      }

      if (applyBitmap)
        Bitmap.Apply();
    }

    public void RemoveItemFromWorldMap(Vector2 point, int size, bool applyBitmap = true)
    {
      RemoveItemFromWorldMap(_worldMap, point, size, applyBitmap);
    }

    /// <summary>
    /// Restores the footprint to its edge-capped maximum, then recomputes each non-zero cell in it
    /// and up to eight below and left. A square grows until its new column, row or corner meets a
    /// zero cell; cells beyond the grid count as free, and the edge cap applies afterwards.
    /// </summary>
    public void RemoveItemFromWorldMap(byte[,] map, Vector2 point, int size, bool applyBitmap = true)
    {
      var zeroX = (int)point.x + _zeroX;
      var zeroY = (int)point.y + _zeroY;

      for (var bx = size - 1; bx >= -_maxItemSize; bx--)
      {
        for (var by = size - 1; by >= -_maxItemSize; by--)
        {
          var mapX = bx + zeroX;
          var mapY = by + zeroY;

          if (bx >= 0 && by >= 0)
            SetPoint(map, mapX, mapY, (byte)Mathf.Min(_mapWidth - mapX, _mapHeight - mapY, _maxItemSize), applyBitmap);

          if (mapX >= 0 && mapY >= 0)
          {
            byte minCheckSize;

            var break2 = false;
            for (minCheckSize = 1; minCheckSize < _maxItemSize; minCheckSize++)
            {
              for (byte i = 0; i < minCheckSize; i++)
              {
                // E.g. with a zero at (mapX+2, mapY), size 1 finds none and size 2 does, so the
                // cell gets 2; with no zero found the loop stops at eight.
                if ((mapX + minCheckSize < _mapWidth && mapY + i < _mapHeight && map[mapX + minCheckSize, mapY + i] == 0) ||
                   (mapX + i < _mapWidth && mapY + minCheckSize < _mapHeight && map[mapX + i, mapY + minCheckSize] == 0))
                {
                  break2 = true;
                  break;
                }
              }

              if (!break2 && mapX + minCheckSize < _mapWidth && mapY + minCheckSize < _mapHeight && map[mapX + minCheckSize, mapY + minCheckSize] == 0)
                break2 = true;

              if (break2)
                break;
            }

            if (map[mapX, mapY] != 0)
              SetPoint(map, mapX, mapY, (byte)Mathf.Min(_mapWidth - mapX, _mapHeight - mapY, minCheckSize), applyBitmap);
          }
        }
      }

      if (applyBitmap)
        Bitmap.Apply();
    }
  }
}
