/*
 * Supplies a paged view with spacing, a page count, and pages to create or remove.
 */
using UnityEngine;

public interface IPageProvider
{
    float GetSpacing();

    int GetNumberOfPages();

    RectTransform ProvidePage(int index);

    void RemovePage(int index, RectTransform page);
}
