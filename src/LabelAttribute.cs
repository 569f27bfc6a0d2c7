using UnityEngine;

/// <summary>
/// Create a text label in place of a string property in the inspector.
/// </summary>
/// <remarks>
/// While this does have its uses, it's probably not something you'll want to use all the time.
/// You can always use the a <see cref="TextAreaAttribute"/> if you find yourself feeling nostalgic.
/// </remarks>
public class LabelAttribute : PropertyAttribute
{
    public readonly string text;
    public readonly string tooltip;

    /// <param name="text">The text to render in the GUI field.</param>
    public LabelAttribute(string text) : this(text, null) { }

    /// <param name="text">The text to render in the GUI field.</param>
    /// <param name="tooltip">An optional tooltip to display when hovering over the label.</param>
    public LabelAttribute(string text, string tooltip)
    {
        this.text = text;
        this.tooltip = tooltip;
    }
}
