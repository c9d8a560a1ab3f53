/*
 * Dialog that picks the contacts for a new contact group of a box. Each side lists the numbers 1
 * to the box's contact-pair count. After OK, the caller reads GetSelectedContacts, which turns
 * each side that has checked numbers into one OpsBoxContact for that side.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.OPS.Box
{
	/// <summary>
	/// Создание группы контактов коробки: the contacts of side A and of side B (1 … the box's count of
	/// contact pairs) to put in the new group. GetSelectedContacts gives one OpsBoxContact per side that has
	/// contacts checked.
	/// </summary>
	public class CreateNewContactGroup : Form
	{
		private readonly OpsBox _box;
		private CheckedListBox _sideAList;
		private CheckedListBox _sideBList;
		private Label _sideALabel;
		private Label _sideBLabel;
		private Button _okBtn;
		private Button _cancelBtn;

		public CreateNewContactGroup(OpsBox box)
		{
			_box = box;
			InitializeComponent();
			// A box without a catalogue record gives a count of 0, so both lists stay empty.
			int count = _box.Db != null ? _box.Db.ContactPairCount : 0;
			for (int i = 1; i <= count; i++)
			{
				_sideAList.Items.Add(i);
				_sideBList.Items.Add(i);
			}
		}

		public List<OpsBoxContact> GetSelectedContacts()
		{
			var result = new List<OpsBoxContact>();
			AddSide(result, _sideAList, OpsBoxLinkContactSide.A);
			AddSide(result, _sideBList, OpsBoxLinkContactSide.B);
			return result;
		}

		private static void AddSide(List<OpsBoxContact> result, CheckedListBox list, OpsBoxLinkContactSide side)
		{
			// A side with nothing checked adds no contact, so the result may hold zero, one or two
			// entries.
			if (list.CheckedItems.Count == 0)
				return;
			var contact = new OpsBoxContact { ContactSide = side };
			// CheckedItems follow list order, so the numbers are added in ascending order.
			foreach (int number in list.CheckedItems)
				contact.Contacts.Add(number);
			result.Add(contact);
		}

		private void InitializeComponent()
		{
			this._sideALabel = new Label();
			this._sideBLabel = new Label();
			this._sideAList = new CheckedListBox();
			this._sideBList = new CheckedListBox();
			this._okBtn = new Button();
			this._cancelBtn = new Button();
			this.SuspendLayout();
			this._sideALabel.Location = new Point(8, 8);
			this._sideALabel.Size = new Size(150, 16);
			this._sideALabel.Text = "Сторона A";
			this._sideBLabel.Location = new Point(166, 8);
			this._sideBLabel.Size = new Size(150, 16);
			this._sideBLabel.Text = "Сторона B";
			this._sideAList.CheckOnClick = true;
			this._sideAList.Location = new Point(8, 28);
			this._sideAList.Name = "_sideAList";
			this._sideAList.Size = new Size(150, 244);
			this._sideAList.TabIndex = 0;
			this._sideBList.CheckOnClick = true;
			this._sideBList.Location = new Point(166, 28);
			this._sideBList.Name = "_sideBList";
			this._sideBList.Size = new Size(150, 244);
			this._sideBList.TabIndex = 1;
			this._okBtn.DialogResult = DialogResult.OK;
			this._okBtn.Location = new Point(160, 282);
			this._okBtn.Name = "_okBtn";
			this._okBtn.Size = new Size(75, 23);
			this._okBtn.TabIndex = 2;
			this._okBtn.Text = "Создать";
			this._cancelBtn.DialogResult = DialogResult.Cancel;
			this._cancelBtn.Location = new Point(241, 282);
			this._cancelBtn.Name = "_cancelBtn";
			this._cancelBtn.Size = new Size(75, 23);
			this._cancelBtn.TabIndex = 3;
			this._cancelBtn.Text = "Отмена";
			this.AcceptButton = this._okBtn;
			this.CancelButton = this._cancelBtn;
			this.ClientSize = new Size(324, 313);
			this.Controls.Add(this._sideALabel);
			this.Controls.Add(this._sideBLabel);
			this.Controls.Add(this._sideAList);
			this.Controls.Add(this._sideBList);
			this.Controls.Add(this._okBtn);
			this.Controls.Add(this._cancelBtn);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateNewContactGroup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Новая группа контактов";
			this.ResumeLayout(false);
		}
	}
}
