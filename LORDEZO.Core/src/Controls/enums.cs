/*
 * Internal enums naming an action, a forward or reverse direction, and a none-or-all selection.
 */
using System;


namespace LORDEZO.Core.Controls
{
    enum Action
    {
        None,
        Trim,
        Home,
        End,
    }

    enum Direction
    {
        Forward,
        Reverse,
    }

    enum Selection
    {
        None,
        All,
    }
}
