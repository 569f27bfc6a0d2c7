using UnityEngine;

/// <summary>
/// Example script showing how to create containers for Drag & Drop items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag and Drop Container")]
public class DragDropContainer : MonoBehaviour
{
    /// <summary>
    /// Public fields are serialized by Unity and editable in the Inspector.
    /// </summary>
    public JEDragDropItem[] onlyAllow;
    public bool allowReplace;
    public DragDropContainer[] swapableContainers;
    public JEDragDropItem OccupiedBy;
}
