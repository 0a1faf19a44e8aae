/*
 * Describes one store item set up in the inspector and, once Setup attaches the store's runtime
 * Product, whether that item can be bought.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class PurchaseData
{
    [SerializeField] private string productId = string.Empty;
    [SerializeField] private ProductType productType;  
    [SerializeField] private PurchaseDataType type;
    [SerializeField] private int value;
    [SerializeField] private string spritePath;

    private Product productData;

    public string ProductId { get { return productId; } }
    public ProductType ProductType { get { return productType; } }
    public Product ProductData { get { return productData; } }
    /// <summary>
    /// This is false before Setup runs or when Setup was given null, so callers can check it
    /// without testing ProductData for null first.
    /// </summary>
    public bool Available { get { return productData != null && true == productData.availableToPurchase; } }


    public PurchaseDataType Type { get { return type; } }
    public int Value { get { return value; } }
    public string SpritePath { get { return spritePath; } }

    public void Setup(Product product)
    {
        productData = product;
    }
}
