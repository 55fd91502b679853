/*
 * Wraps a list as a read-only collection and records its element type T, which Builder reflects on
 * for attributes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JSON.DataTableConverter
{
    public class BuilderItem<T> : ReadOnlyCollection<T>, IBuilderItem
    {
        public BuilderItem(IList<T> list)
            : base(list)
        {
            this.ItemType = typeof(T);
        }

        public Type ItemType { get; private set; }
    }
}
