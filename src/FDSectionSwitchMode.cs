using UnityEngine;

public enum FDSectionSwitchMode
{
    Default,
    Next,
    Previous,

    /// <summary>
    /// Switch to selected index.
    /// </summary>
    Target = 4,

    /// <summary>
    /// Switch by selected index offset.
    /// </summary>
    Offset,

    /// <summary>
    /// Switch to a selected <code>IFDSection</code>.
    /// </summary>
    Section,

    ActivateAll,
    DeactivateAll
}
