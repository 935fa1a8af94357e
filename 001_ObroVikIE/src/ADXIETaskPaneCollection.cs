/*
 * Holds the task pane items that belong to one ADXIEModule and ties each item to this collection
 * as it is inserted. Public members lock on the collection instance before touching the inner
 * list. RemoveAt and Clear go through the items' own Dispose, while Remove detaches the item with
 * SetCollection(null) before dropping it from the list. Disposing clears the items once, unless
 * the owner is a remoting transparent proxy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Security;
using System.Xml.Serialization;


namespace ObroVik.IE
{
  [Serializable()]
  [Editor(typeof(ADXIETaskPaneCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [ComVisible(false)]
  [TypeConverter(typeof(ADXIETaskPaneCollectionConverter))]
  public class ADXIETaskPaneCollection : CollectionBase, IDisposable
  {

    /// <summary>
    /// Set on the first Dispose so that later calls, including the finalizer's, skip clearing.
    /// </summary>
    private bool disposed;
    private ADXIEModule owner;

        internal ADXIETaskPaneCollection(ADXIEModule owner)
        {
            this.owner = owner;
        }

        ~ADXIETaskPaneCollection()
        {
            this.Dispose();
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
                // When the owner is a transparent proxy, the items are left in place rather than
                // disposed.
                if (!RemotingServices.IsTransparentProxy(owner))
                   Clear();
            }
            GC.SuppressFinalize(this);
        }

    public ADXIEModule Owner
    {
      get
      {
        lock (this)
        {
          return this.owner;
        }
      }
    }

    public ADXIETaskPaneItem this[int index]
    {
      get
      {
        lock (this)
        {
          return (ADXIETaskPaneItem)this.List[index];
        }
      }
    }

    public ADXIETaskPaneItem Add(ADXIETaskPaneItem item)
    {
      lock (this)
      {
        // A duplicate is not added twice; the same reference comes back, so the caller cannot tell
        // an existing item from a newly added one.
        if (this.List.Contains(item))
          return item;
        else if (this.List.Add(item) >= 0)
          return item;
        else
          return null;
      }
    }

    public void Clear()
    {
      lock (this)
      {
        // Keeps disposing the first item while any remain, so the loop ends only as each disposal
        // takes its item out of the list.
        while (this.List.Count > 0)
          this[0].Dispose();
      }
    }

    public void RemoveAt(int index)
    {
      lock (this)
      {
        this[index].Dispose();
      }
    }

    public int IndexOf(ADXIETaskPaneItem item)
    {
      lock (this)
      {
        return this.List.IndexOf(item);
      }
    }

    public int IndexOf(string typeName)
    {
        lock (this)
        {
            int res = -1;
            for (int i = 0; i < Count; i++)
            {
                // Returns the index of the first item whose TaskPaneType matches, or -1 when none
                // does, including when the collection is empty.
                if (Globals.CompareOBDELIXStrings(this[i].TaskPaneType, typeName))
                {
                  res = i;
                  break;
                }
            }
            return res;
        }
    }

    internal bool IsSomethingAlive()
    {
      // Takes no lock, and returns true as soon as any item holds a task pane object.
      if (this.Count > 0)
      {
        for (int i = 0; i < this.Count; i++)
          if (this[i].TaskPaneObj != null)
            return true;
      }
            
      return false;
    }

    public bool Contains(object item)
    {
      lock (this)
      {
        return this.List.Contains(item);
      }
    }
        
    public void Remove(ADXIETaskPaneItem item)
    {
      lock (this)
      {
        if (this.List.IndexOf(item) != -1)
        {
          item.SetCollection(null);
          this.List.Remove(item);
        }
      }
    }

    protected override void OnInsertComplete(int index, Object value)
    {
      base.OnInsertComplete(index, value);

      ADXIETaskPaneItem Item = value as ADXIETaskPaneItem;
      if (Item != null)
        Item.SetCollection(this);
    }
  }
}
