using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides the rows of a scroll list that are outside the panel's view, so long lists stay cheap.
/// Initialize takes the rows under contentRoot once they are laid out; Reset forgets them before
/// the list is rebuilt.
/// </summary>
public class UICullContent : MonoBehaviour
{
    [SerializeField]
    private UIPanel scrollView_UIPanel;
    [SerializeField]
    private Transform contentRoot;
    /// <summary>
    /// Height of the view below the panel's top, in the list's units.
    /// </summary>
    [SerializeField]
    private float viewHeight = 500f;
    /// <summary>
    /// Extra height kept shown above and below the view.
    /// </summary>
    [SerializeField]
    private float margin = 100f;

    private List<Transform> rows = new List<Transform>();
    private bool isInitialized;

    public void Initialize()
    {
        rows.Clear();
        for (int i = 0; i < contentRoot.childCount; i++)
        {
            rows.Add(contentRoot.GetChild(i));
        }
        isInitialized = true;
        Cull();
    }

    public void Reset()
    {
        isInitialized = false;
        rows.Clear();
    }

    void LateUpdate()
    {
        if (isInitialized)
        {
            Cull();
        }
    }

    void Cull()
    {
        // Scrolling moves the panel up by as much as the list has scrolled, so a row's place in the
        // view is its own height plus the panel's.
        float scroll = scrollView_UIPanel.transform.localPosition.y;
        for (int i = rows.Count - 1; i >= 0; i--)
        {
            if (rows[i] == null)
            {
                rows.RemoveAt(i);
                continue;
            }
            float y = rows[i].localPosition.y + scroll;
            bool visible = y <= margin && y >= -viewHeight - margin;
            if (rows[i].gameObject.activeSelf != visible)
            {
                rows[i].gameObject.SetActive(visible);
            }
        }
    }
}
