using UnityEngine;

/// <summary>
/// Arranges widgets in a table.
/// </summary>

public class MyTable : MonoBehaviour
{
  /// <summary>
  /// Maximum width of a single cell in the table.
  /// </summary>

  public int cellWidth = 100;
  public int cellHeight = 100;

  /// <summary>
  /// Maximum number of columns (or rows) before wrapping into an additional row (or column).
  /// </summary>

  public int columns = 3;

  /// <summary>
  /// Returns a list of table's childen.
  /// </summary>

  Transform[] children;

  /// <summary>
  /// Built once and cached. Later hierarchy changes are ignored until Reposition clears the cache.
  /// </summary>
  public Transform[] mChildren
  {
    get
    {
      if (children == null)
      {
        children = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
          children[i] = this.transform.GetChild(i);
        }
      }
      return children;
    }
  }

  /// <summary>
  /// Arrange the items.
  /// </summary>

  public void Reposition()
  {
    // Dropping the cache makes the loop below see the current children.
    children = null;
    for (int i = 0; i < mChildren.Length; i++)
    {
      // Needs columns > 0. With columns 3 and cells 100, child 4 goes to (100, -100), so rows grow
      // downward.
      mChildren[i].localPosition = new Vector3(i % columns * cellWidth, (-i / columns) * cellHeight, 0f);
    }
  }
}
