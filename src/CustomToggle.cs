/*
 * A Toggle subclass that also holds a reference to its label Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomToggle : Toggle
{
    public Text _label;
}
