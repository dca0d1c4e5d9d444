/*
 * Keeps a queue of batch items across restarts by rewriting the whole list as JSON under the
 * PlayerPrefs key "batch" after each change and reading it back on construction. Callers snapshot
 * with Consume, then call ClearConsumed, which removes only items present at that snapshot, so
 * items stored in between stay queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Log;
using UnityEngine;

namespace Elravan.SharedLogic
{
  public class BatchStorage : IDisposable
  {
    private LinkedList<BatchItem>      _items     = new LinkedList<BatchItem>();
    /// <summary>
    /// Last node seen by Consume; null means there is nothing to clear.
    /// </summary>
    private LinkedListNode<BatchItem>  _lastConsumedItem;

    public BatchStorage()
    {
      var loadedJson = PlayerPrefs.GetString("batch", string.Empty);
      if(string.IsNullOrEmpty(loadedJson))
        return;

      _items = ReadFromJson(loadedJson);
      Tracer.Log("batch read from storage = " + loadedJson, TagType.Batching);
    }

    public int Count
    {
      get { return _items.Count; }
    }

    public void Store(BatchItem item)
    {
      _items.AddLast(item);
      WriteBatch();
    }

    public List<BatchItem> Consume()
    {
      _lastConsumedItem = _items.Last;
      return _items.ToList();
    }

    public void ClearConsumed()
    {
      if(_lastConsumedItem == null)
        return;

      // Nothing was stored after Consume, so the whole list goes.
      if(_lastConsumedItem == _items.Last)
      {
        _items.Clear();
        _lastConsumedItem = null;
      }
      else
      {
        var updatedItems = new LinkedList<BatchItem>();
        // Keeps only nodes after the mark: with three consumed and two stored later, the new list
        // holds those two in order.
        while(_lastConsumedItem.Next != null)
        {
          updatedItems.AddLast(new LinkedListNode<BatchItem>(_lastConsumedItem.Next.Value));
          _lastConsumedItem = _lastConsumedItem.Next;
        }

        _items = updatedItems;
        _lastConsumedItem = null;
      }
      WriteBatch();
    }

    public void Dispose()
    {
      // Only memory is cleared; the saved key stays as it was.
      _items.Clear();
      _lastConsumedItem = null;
    }
  
    private void WriteBatch()
    {
      PlayerPrefs.SetString("batch", JsonWriter.Serialize(_items));
      PlayerPrefs.Save();
    }

    private LinkedList<BatchItem> ReadFromJson(String json)
    {
      LinkedList<BatchItem> linkedItems;
      try
      {
        var items = JsonReader.Deserialize<BatchItem[]>(json);
        linkedItems = new LinkedList<BatchItem>(items);
      }
      catch (Exception e)
      {
        // Unreadable saved JSON yields an empty queue, which the next write replaces in storage.
        Tracer.LogException(e, TagType.Batching);
        linkedItems = new LinkedList<BatchItem>();
      }
      return linkedItems;
    }
  }
}
