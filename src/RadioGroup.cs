/*
 * Shows a horizontal row of radio buttons in a fill-docked flow panel and tracks one selected
 * index beside them. Selection changes from clicks, AddItem, RemoveItem and SetItemEnable go
 * through Select and the SelectedIndex setter, which updates Checked and raises Changed. The list
 * and the panel keep the same order, so a list index names a button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WinForm.Controls;

public class RadioGroup : UserControl
{
    private readonly FlowLayoutPanel flowPanel;
    private readonly List<RadioButton> radioButtons = new();
    private int selectedIndex = -1;

    public int SelectedIndex
    {
        get => selectedIndex;
        // Out-of-range values and the current index are ignored without an event, and -1 clears
        // the selection. A disabled button is never checked or unchecked here, but its index can
        // still become the selection. For example, Select(2) on a disabled third item sets the
        // index to 2 and raises Changed with no button checked.
        set
        {
            if (value >= -1 && value < radioButtons.Count && value != selectedIndex)
            {
                if (selectedIndex >= 0 && radioButtons[selectedIndex].Enabled)
                {
                    radioButtons[selectedIndex].Checked = false;
                }

                selectedIndex = value;
                if (selectedIndex >= 0 && radioButtons[selectedIndex].Enabled)
                {
                    radioButtons[selectedIndex].Checked = true;
                }

                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public string? SelectedText
    {
        get
        {
            if (selectedIndex < 0)
            {
                return null;
            }

            return radioButtons[selectedIndex].Text;
        }
    }

    public event EventHandler? Changed;

    public RadioGroup()
    {
        // 初始化 FlowLayoutPanel
        flowPanel = new FlowLayoutPanel()
        {
            Dock = DockStyle.Fill,
            AutoSize = true,
            FlowDirection = FlowDirection.LeftToRight,
            WrapContents = false,
        };

        Controls.Add(flowPanel);

        // 设置 RadioGroup 基本属性
        AutoSize = true;
        Size = new Size(200, 30);
    }

    /// <summary>
    /// 添加一个可选择选项
    /// </summary>
    /// <param name="text"></param>
    public void AddItem(string text)
    {
        var radioButton = new RadioButton
        {
            Text = text,
            AutoSize = true,
            Margin = new Padding(5, 0, 5, 0),
            Enabled = true,
        };

        radioButton.Click += RadioButton_Click;

        radioButtons.Add(radioButton);
        flowPanel.Controls.Add(radioButton);

        // The first item added is selected at once, which raises Changed.
        if (1==radioButtons.Count && radioButton.Enabled)
        {
            // 如果是第一个选项，默认选中
            Select(0);
        }
    }

    /// <summary>
    /// 移除选项
    /// </summary>
    /// <param name="index"></param>
    public void RemoveItem(int index)
    {
        if (index < 0 || index >= radioButtons.Count)
        {
            return;
        }

        var radioButton = radioButtons[index];
        flowPanel.Controls.Remove(radioButton);
        radioButtons.RemoveAt(index);
        radioButton.Dispose();

        // The index is set to -1 before Select so the setter skips unchecking the old index, which
        // after RemoveAt may be past the end or name another button. If no enabled item remains,
        // the selection stays -1 and Changed is not raised.
        if (index == selectedIndex)
        {
            // 如果删除的是当前选中项，尝试选中第一个可用项
            selectedIndex = -1;
            for (int i = 0; i < radioButtons.Count; i++)
            {
                if (radioButtons[i].Enabled)
                {
                    Select(i);
                    break;
                }
            }
        }
        // 当前选中项保持不变
        else if (index < selectedIndex)
        {
            // This keeps the same button selected. With A, B, C and C selected at 2, removing A
            // leaves C at index 1, and no event fires.
            selectedIndex--;
        }
    }

    public void SetItemEnable(int index, bool enable)
    {
        if(index >= 0 && index < radioButtons.Count)
        {
            radioButtons[index].Enabled = enable;
            // Disabling the selected item moves the selection to the first enabled one, as in
            // RemoveItem; enabling an item never selects it.
            if(!enable && index == selectedIndex)
            {
                selectedIndex = -1;
                for (int i = 0; i < radioButtons.Count; i++)
                {
                    if (radioButtons[i].Enabled)
                    {
                        Select(i);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="index"></param>
    public void Select(int index)
    {
        SelectedIndex = index;
    }

    private void RadioButton_Click(object? sender, EventArgs e)
    {
        var radioButton = (RadioButton)sender!;
        int index = radioButtons.IndexOf(radioButton);
        // The radio button has already checked itself on click; this step only syncs the index and
        // raises Changed.
        if (index != selectedIndex && radioButton.Enabled)
        {
            Select(index);
        }
    }
}
