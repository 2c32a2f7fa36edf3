/*
 * Makes the RadioButton children under this object act as one exclusive choice. Start numbers them
 * in hierarchy order and routes their clicks here. A click selects only that button and notifies
 * the registered listeners, in the order they were added, with its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RadioGroup : MonoBehaviour
{
	private RadioButton[] _radioButtons;
	private List<Action<int>> _changeListeners = new List<Action<int>>();

	private int _crtIdx = -1;

	private void Start()
	{
		_radioButtons = transform.GetComponentsInChildren<RadioButton>();
		for (int i = 0; i < _radioButtons.Length; ++i)
		{
			var btn = _radioButtons[i];
			btn.SetIndex(i);
			btn.clickListener = OnClickedHeadButton;
			// This runs once per button. After the first call _crtIdx is 0, so the rest return at
			// the equality check, and only listeners added before Start receive index 0.
			OnClickedHeadButton(0);
		}
	}

	public void AddChangeListener(Action<int> listener)
	{
		_changeListeners.Add(listener);
	}
	
	public void RemoveChangeListener(Action<int> listener)
	{
		_changeListeners.Remove(listener);
	}

	public void ClearListener()
	{
		_changeListeners.Clear();
	}
	
	private void OnClickedHeadButton(int idx)
	{
		// Re-clicking the selected button neither changes the selection nor notifies listeners.
		if (idx == _crtIdx)
		{
			return;
		}
		
		for (int i = 0; i < _radioButtons.Length; ++i)
		{
			var btn = _radioButtons[i];
			btn.SetSelected(idx == i);
		}
		
		_crtIdx = idx;
		foreach (var listener in _changeListeners)
		{
			listener(idx);
		}
	}
}
