/*
 * A paged horizontal scroll view: pageTo moves to a page; a drag that ends snaps to the nearest
 * page and raises onChangeEvent with it when the page changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PageView : MonoBehaviour, IEndDragHandler
{
    public ChangeEvent onChangeEvent = new ChangeEvent();
    public ScrollRect rect;
    public int pageCount;

    private int curPage;

    public void pageTo(int index)
    {
        curPage = index;
        rect.horizontalNormalizedPosition = pageCount > 1 ? (float)index / (pageCount - 1) : 0;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        int page = 0;
        if (pageCount > 1)
        {
            page = Mathf.Clamp(Mathf.RoundToInt(rect.horizontalNormalizedPosition * (pageCount - 1)), 0, pageCount - 1);
        }
        bool changed = page != curPage;
        pageTo(page);
        if (changed)
        {
            onChangeEvent.Invoke(page);
        }
    }
}
