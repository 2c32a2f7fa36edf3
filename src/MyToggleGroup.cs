using UnityEngine;

/// <summary>
/// Keeps at most one toggle on by flipping the others when one changes.
/// </summary>
public class MyToggleGroup : MonoBehaviour
{
    public MyToggle[] myToggleArray;

    public MyToggle GetIsOnToggle()
    {
        for (int i = 0; i < myToggleArray.Length; i++)
        {
            if (myToggleArray[i].IsOn)
            {
                return myToggleArray[i];
            }
        }
        // Null when no toggle in the array is on.
        return null;
    }

    /// <summary>
    /// When a toggle is turned off and no other is on, the first other toggle is turned on, so
    /// exactly one stays on.
    /// </summary>
    public void CancelToggle(MyToggle mt)
    {
        // 被其他开关选中而关闭时不再反过来打开别的开关
        if (GetIsOnToggle() != null)
        {
            return;
        }
        for (int i = 0; i < myToggleArray.Length; i++)
        {
            if (myToggleArray[i] != mt)
            {
                if (myToggleArray[i].IsOn == false)
                {
                    myToggleArray[i].IsOn = true;
                    return;
                }
            }
        }
    }

    public void SelectToggle(MyToggle mt)
    {
        for (int i = 0; i < myToggleArray.Length; i++)
        {
            if (myToggleArray[i] != mt)
            {
                if (myToggleArray[i].IsOn == true)
                {
                    myToggleArray[i].IsOn = false;
                }
            }
        }
    }

}
