/*
 * Holds the text label of a shop tab; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShopTable : MonoBehaviour
{
    public Text lable;
}
