/*
 * Lists the two audio sub-item kinds, Clip and Item, and the modes for picking sub-items. Each
 * mode carries a Description attribute that holds its readable display text, such as "Random (not
 * same twice)".
 */
using System;
using System.ComponentModel;
using UnityEngine;

public enum AudioSubItemType {
    Clip,
    Item
}

public enum AudioPickSubItemMode {
    [Description("Disabled")]
    Disabled,
    [Description("Random")]
    Random,
    [Description("Random (not same twice)")]
    RandomNotSameTwice,
    [Description("Sequence")]
    Sequence,
    [Description("Sequence with random start")]
    SequenceWithRandomStart,
    [Description("All simultaneously")]
    AllSimultaneously,
    [Description("Two simultaneously")]
    TwoSimultaneously,
    [Description("Start loop sequence with first")]
    StartLoopSequenceWithFirst,
}
