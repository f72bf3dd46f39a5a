/*
 * A slot that behaves exactly like ItemSlotUI and adds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickSlotUI : ItemSlotUI {

}
