using System;
using UnityEngine;

public static class NGUILabelFit
{
    // Shrinks the label's font so its longest line stays within its lineWidth (0: no limit).
    public static void FitLabel(this NGUILabel label)
    {
        float chars = label.relativeSize.x;
        if (label.lineWidth > 0 && chars * label.fontSize > label.lineWidth)
            label.fontSize = Math.Max(1, (int)(label.lineWidth / chars));
    }
}
