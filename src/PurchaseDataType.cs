/*
 * Kinds of purchase data: nut doubler or nuts.
 */
using UnityEngine;

public enum PurchaseDataType
{
    NutDoubler,
    Nuts,
}
