/*
 * Two purchase kinds, Nuts and Money; Nuts is 0 and the default.
 */
using UnityEngine;

public enum PurchaseType
{
    Nuts,
    Money,
}
