/*
 * Holds an inspector-edited array of TextMeshPro font assets, shown ten per page.
 */
using SellaBex;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;

public class FontDB : UnityPersistentSingleton<FontDB>
{
    [ListDrawerSettings(NumberOfItemsPerPage = 10, ShowItemCount = true, ShowIndexLabels = true)]
    public TMP_FontAsset[] fonts;

}
