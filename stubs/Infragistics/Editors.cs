// Stand-in for the commercial Infragistics WinForms editors (Infragistics.Win and
// Infragistics.Win.UltraWinEditors), which no registry here serves. It holds only the members
// KeyCodes' Form1 uses, built on plain WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    /// <summary>
    /// One choice of an option set: the text shown and the value it stands for.
    /// </summary>
    public class ValueListItem
    {
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
    }
}

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>
    /// A group of radio buttons, one per item, stacked top to bottom.
    /// </summary>
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private int checkedIndex = -1;

        public UltraOptionSet()
        {
            Items = new ValueListItemsCollection(this);
        }

        public ValueListItemsCollection Items { get; private set; }

        public int ItemSpacingVertical { get; set; }

        public DefaultableBoolean UseFlatMode { get; set; }

        public int CheckedIndex
        {
            get { return checkedIndex; }
            set
            {
                checkedIndex = value;
                for (int i = 0; i < buttons.Count; i++)
                    buttons[i].Checked = i == value;
            }
        }

        public ValueListItem CheckedItem
        {
            get { return checkedIndex >= 0 && checkedIndex < Items.Count ? Items[checkedIndex] : null; }
        }

        public object Value
        {
            get { return CheckedItem == null ? null : CheckedItem.DataValue; }
        }

        internal void AddButton(ValueListItem item)
        {
            RadioButton button = new RadioButton();
            button.Text = item.DisplayText;
            button.Checked = buttons.Count == checkedIndex;
            button.CheckedChanged += delegate
            {
                if (button.Checked)
                    checkedIndex = buttons.IndexOf(button);
            };
            buttons.Add(button);
            Controls.Add(button);
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            for (int i = 0; i < buttons.Count; i++)
                buttons[i].SetBounds(0, i * (16 + ItemSpacingVertical), Width, 16);
            base.OnLayout(levent);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ValueListItemsCollection
    {
        private readonly UltraOptionSet owner;
        private readonly List<ValueListItem> items = new List<ValueListItem>();

        internal ValueListItemsCollection(UltraOptionSet owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public ValueListItem this[int index]
        {
            get { return items[index]; }
        }

        public void AddRange(ValueListItem[] range)
        {
            foreach (ValueListItem item in range)
            {
                items.Add(item);
                owner.AddButton(item);
            }
        }
    }

    /// <summary>
    /// A text box for a date. Value is null, DBNull or a DateTime, as last set or typed; clearing
    /// the text makes it null.
    /// </summary>
    public class UltraDateTimeEditor : TextBox, ISupportInitialize
    {
        private object value;
        private bool setting;

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                setting = true;
                Text = value is DateTime ? ((DateTime)value).ToString() : "";
                setting = false;
            }
        }

        public DateTime DateTime
        {
            get { return (DateTime)value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            DateTime typed;
            if (!setting && Text.Trim() == "")
                value = null;
            else if (!setting && DateTime.TryParse(Text, out typed))
                value = typed;
            base.OnTextChanged(e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
