/*
 * Non-generic sequence exposing its element type for reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace JSON.DataTableConverter
{
    public interface IBuilderItem : IEnumerable
    {
        Type ItemType { get; }
    }
}
