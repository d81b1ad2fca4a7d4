/*
 * Keeps an ordered list of the CustomToggles joined through Add, so that toggles can be selected
 * and queried by their position in that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomToggleGroup : ToggleGroup
{
    List<CustomToggle> _toggles = new List<CustomToggle>();

    public void Select(int index)
    {
        _toggles[index].isOn = true;
    }

    /// <summary>
    /// Joins the toggle to this group and parents it here with unit scale; the list index it gets
    /// is the one Select and GetActiveIndex use.
    /// </summary>
    public void Add(CustomToggle toggle)
    {
        _toggles.Add(toggle);
        toggle.group = this;
        toggle.transform.SetParent(transform);
        toggle.transform.localScale = new Vector3(1,1,1);
    }


	/// <summary>
	/// Returns -1 when no toggle is on; if several are on, the highest index wins.
	/// </summary>
	public int GetActiveIndex()
	{
        int activeIndex = -1;
        for (int i = 0; i< _toggles.Count; i++)
        {
            if(_toggles[i].isOn)
            {
                activeIndex = i;
            }
		}
        return activeIndex;
	}


}
