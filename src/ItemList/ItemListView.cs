/*
 * Shows a list of ItemListItem objects in a Krypton list box, with Add and Remove buttons,
 * per-item command menus and drag support. Adding to or removing from ItemList drives
 * GraphListItemsCollectionChanged. That handler builds or drops a list box row per item, records
 * it in _itemMap, and follows the item's Name and DisplayImage. Selection is kept two-way between
 * SelectedItems and the list box, and two flags stop each side from echoing the other's change
 * back. The buttons only raise RequestAddItem and RequestRemoveItem, so callers must change
 * ItemList themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using TorteDex.SensorExplorer.Model;

namespace TorteDex.SensorExplorer.Views.ItemList
{
	public class ItemListView : UserControl, IItemListView
	{
		#region Member Data

		/// <summary>
		/// Only changes to this collection create or remove rows. Code that changes the list box
		/// directly bypasses _itemMap.
		/// </summary>
		private readonly ObservableCollection<ItemListItem> _listItems = new ObservableCollection<ItemListItem>();
		/// <summary>
		/// Assigning here from outside moves the list box selection. User clicks rewrite it, so
		/// handlers on it see a Clear followed by one Add per selected row.
		/// </summary>
		private readonly ObservableCollection<ItemListItem> _selectedItems = new ObservableCollection<ItemListItem>();
		private bool _canDragDrop;
		private DragDropHelper _imgListDrag = new DragDropHelper();
		/// <summary>
		/// Every item in _listItems has an entry here. RefreshGraphListView indexes it directly, so
		/// putting an item in SelectedItems that is not in ItemList throws KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<ItemListItem, KryptonListItem> _itemMap = new Dictionary<ItemListItem, KryptonListItem>();
		/// <summary>
		/// Holds entries only for items whose CommonDeviceCommands was non-null when they were
		/// added.
		/// </summary>
		private readonly Dictionary<ItemListItem, KryptonContextMenu> _contextMenuMap = new Dictionary<ItemListItem, KryptonContextMenu>();
		/// <summary>
		/// True while selection changes are copied from the list box into _selectedItems.
		/// </summary>
		private bool _iChangedTheSelectedGraphList = false;
		/// <summary>
		/// True while selection changes are copied from _selectedItems into the list box.
		/// </summary>
		private bool _iAmChangingTheLbItemsSelectedItems = false;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the item list.
		/// </summary>
		public ICollection<ItemListItem> ItemList
		{
			get { return _listItems; }
		}

		/// <summary>
		/// Gets the selected items.
		/// </summary>
		public ObservableCollection<ItemListItem> SelectedItems
		{
			get { return _selectedItems; }
		}

		/// <summary>
		/// Gates the left-button drag start in LbItemsMouseDown.
		/// </summary>
		public bool CanDragDrop
		{
			get { return _lbItems.AllowDrop; }
			set
			{
				if (_canDragDrop == value)
				{
					return;
				}
				_canDragDrop = value;
				_lbItems.AllowDrop = value;
			}
		}


		/// <summary>
		/// Gets or sets whether the view options switcher is visible.
		/// </summary>
		public bool IsViewOptionsEnabled
		{

			get { return _tableView.Visible; }
			set { _tableView.Visible = value; }
		}

		#endregion

		#region Events

		public event EventHandler RequestAddItem;
		public event EventHandler RequestRemoveItem;

		#endregion

		#region Construction

		public ItemListView()
		{
			InitializeComponent();

			_listItems.CollectionChanged += GraphListItemsCollectionChanged;
			_lbItems.SelectedValueChanged += LbItemsSelectedValueChanged;
			_lbItems.ListBox.MouseDown += LbItemsMouseDown;
			_lbItems.ListBox.DragOver += LbItemsDragOver;
			_lbItems.ListBox.GiveFeedback += LbItemListGiveFeedback;
			_lbItems.ListBox.AllowDrop = true;

			_selectedItems.CollectionChanged += SelectedItemsCollectionChanged;
		}

		private void SelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Circular logic
			if (_iChangedTheSelectedGraphList)
			{
				return;
			}

			RefreshGraphListView();
		}

		/// <summary>
		/// Clear and Add each raise SelectedValueChanged. The flag keeps
		/// LbItemsSelectedValueChanged from copying a half-built selection back into
		/// _selectedItems.
		/// </summary>
		private void RefreshGraphListView()
		{
			_iAmChangingTheLbItemsSelectedItems = true;

			_lbItems.SelectedItems.Clear();
			foreach (ItemListItem glItem in _selectedItems)
			{
				KryptonListItem item = _itemMap[glItem];
				_lbItems.SelectedItems.Add(item);
			}

			_iAmChangingTheLbItemsSelectedItems = false;
		}
		#endregion

		#region Event Handlers

		private void LbItemsSelectedValueChanged(object sender, EventArgs e)
		{
			// This runs before the guard, so the Remove button follows the selection whichever
			// side changed it.
			_btnRemove.Enabled = _lbItems.SelectedItems.Count > 0;

			// Circular logic
			if (_iAmChangingTheLbItemsSelectedItems)
			{
				return;
			}

			_iChangedTheSelectedGraphList = true;

			_selectedItems.Clear();
			foreach (var item in _lbItems.SelectedItems)
			{
				// Each row's Tag is the ItemListItem it was built from in the Add branch.
				_selectedItems.Add((ItemListItem)((KryptonListItem)item).Tag);
			}

			_iChangedTheSelectedGraphList = false;
		}

		/// <summary>
		/// Only Add, Remove and Reset are handled. A Replace or Move on ItemList leaves the rows
		/// and maps unchanged.
		/// </summary>
		private void GraphListItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (var newItem in e.NewItems)
					{
						var item = (ItemListItem)newItem;
						// The handler is attached here; the Remove and Reset branches detach it.
						item.PropertyChanged += GliPropertyChanged;

						var kryptonListItem = new KryptonListItem();
						// A null Name is shown as an empty row label. GliPropertyChanged uses the
						// same rule.
						kryptonListItem.ShortText = item.Name ?? "";
						kryptonListItem.Image = item.DisplayImage;
						kryptonListItem.Tag = item;

						if (item.CommonDeviceCommands != null)
						{
							var kcm = new KryptonContextMenu();
							var kcmi0 = new KryptonContextMenuItem("Commands");

							var kcmi0Items = new KryptonContextMenuItems();
							foreach (KeyValuePair<string, EventHandler> specificCommand in item.CommonDeviceCommands)
							{
								var submenuItem = new KryptonContextMenuItem(specificCommand.Key);
								// Items with commands must have a Sensor in Tag, or this cast
								// throws. The Sensor and handler are captured now, so later Tag
								// changes are not seen by the menu.
								submenuItem.Tag = new Tuple<Sensor, EventHandler>((Sensor)item.Tag, specificCommand.Value);
								submenuItem.Click += SpecificCommandMiClick;
								kcmi0Items.Items.Add(submenuItem);
							}
							kcmi0.Items.Add(kcmi0Items);

							var kcmi0Items0 = new KryptonContextMenuItems();
							kcmi0Items0.Items.Add(kcmi0);
							kcm.Items.Add(kcmi0Items0);

							// Dictionary.Add throws if the same ItemListItem is in the list twice.
							_contextMenuMap.Add(item, kcm);
						}

						_itemMap.Add(item, kryptonListItem);
						_lbItems.Items.Add(kryptonListItem);
					}

					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var oldItem in e.OldItems)
					{
						var item = (ItemListItem)oldItem;
						item.PropertyChanged -= GliPropertyChanged;
						_lbItems.Items.Remove(_itemMap[item]);
						_itemMap.Remove(item);
						_contextMenuMap.Remove(item);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					// Reset lets go of every item the list box showed.
					foreach (var item in _itemMap.Keys)
					{
						item.PropertyChanged -= GliPropertyChanged;
					}
					_lbItems.Items.Clear();
					_itemMap.Clear();
					_contextMenuMap.Clear();
					break;
			}
		}

		/// <summary>
		/// Calls the stored handler with the captured Sensor as sender.
		/// </summary>
		private static void SpecificCommandMiClick(object sender, EventArgs e)
		{
			var miSender = (KryptonContextMenuItem)sender;
			var deviceCommand = (Tuple<Sensor, EventHandler>)miSender.Tag;
			deviceCommand.Item2(deviceCommand.Item1, EventArgs.Empty);
		}

		private void GliPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var gLItem = (ItemListItem)sender;
			// Only items in ItemList are followed, so the map holds this one.
			KryptonListItem item = _itemMap[gLItem];

			// Only Name and DisplayImage changes reach the row. Other properties, such as
			// CommonDeviceCommands, keep their values from when the item was added.
			switch (e.PropertyName)
			{
				case "Name":
					item.ShortText = gLItem.Name ?? "";
					break;
				case "DisplayImage":
					item.Image = gLItem.DisplayImage;
					break;
			}
		}

		private void BtnAddClick(object sender, EventArgs e)
		{
			var pItemAdd = RequestAddItem;
			if (pItemAdd != null)
			{
				pItemAdd(this, EventArgs.Empty);
			}
		}

		private void BtnRemoveClick(object sender, EventArgs e)
		{
			var pItemRemove = RequestRemoveItem;
			if (pItemRemove != null)
			{
				pItemRemove(this, EventArgs.Empty);
			}
		}

		private void LbItemsMouseDown(object sender, MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.Right:
					{
						// The range check skips clicks that fall outside any row.
						int itemUnderMouseIndex = _lbItems.IndexFromPoint(e.X, e.Y);

						if (itemUnderMouseIndex >= 0 && itemUnderMouseIndex < _lbItems.Items.Count)
						{
							var item = (ItemListItem)((KryptonListItem)_lbItems.Items[itemUnderMouseIndex]).Tag;

							if (_contextMenuMap.ContainsKey(item))
							{
								// Items added without commands have no menu, so right-clicking
								// them does nothing.
								_contextMenuMap[item].Show(this);
							}
						}
						break;
					}
				case MouseButtons.Left:
					//May be kind of a hack, could not find a better way to only allow
					//drag and drop when it should be
					if (CanDragDrop && _lbItems.SelectedItem != null)
					{
						//Showing the Drag and drop: only does this when you are clicking AND others are available
						//to drop to
						var imgList = new ImageList();

						// The drag image is the dragged item's.
						imgList.Images.Add(((KryptonListItem)_lbItems.SelectedItem).Image);
						// This temporary list holds only the selected row's image, which is why
						// the drag starts at index 0.
						_imgListDrag.ImageList = imgList;

						//start the drag no image from which item etc
						_imgListDrag.StartDrag(0, 8, 8);

						var listItem = (ItemListItem)((KryptonListItem)_lbItems.SelectedItem).Tag;
						DataObject dataObject;
						// With a preferred type, the Tag is stored under that type's ToString name
						// as the data format. Drop targets must ask for that exact string.
						if (listItem.PreferredDragDropType != null)
						{
							dataObject = new DataObject(listItem.PreferredDragDropType.ToString(), listItem.Tag);
						}
						else
						{
							dataObject = new DataObject(listItem.Tag);
						}

						// DoDragDrop blocks until the drop ends or is cancelled. Only then do
						// CompleteDrag and Dispose of the temporary image list run.
						_lbItems.ListBox.DoDragDrop(dataObject, DragDropEffects.Move);

						_imgListDrag.CompleteDrag();
						imgList.Dispose();
					}
					break;
			}
		}

		private void LbItemListGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			// Runs repeatedly during the drag to move the drag image with the cursor.
			_imgListDrag.DragDrop();
		}

		private static void LbItemsDragOver(object sender, DragEventArgs e)
		{
			// Any data dragged over the list is shown as an accepted move.
			e.Effect = DragDropEffects.Move;
		}

		#endregion

		/// <summary>
		/// components owns imageList1.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Designer Generated Code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListView));
			this.kryptonPanel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._lbItems = new ComponentFactory.Krypton.Toolkit.KryptonListBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._btnAdd = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this._btnRemove = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this._tableView = new System.Windows.Forms.TableLayoutPanel();
			this.kryptonLabel1 = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
			this.kryptonComboBox1 = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).BeginInit();
			this.kryptonPanel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this._tableView.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// kryptonPanel1
			// 
			this.kryptonPanel1.Controls.Add(this.tableLayoutPanel1);
			this.kryptonPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.kryptonPanel1.Location = new System.Drawing.Point(0, 0);
			this.kryptonPanel1.Name = "kryptonPanel1";
			this.kryptonPanel1.Size = new System.Drawing.Size(263, 445);
			this.kryptonPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this._lbItems, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this._tableView, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(263, 445);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// _lbItems
			// 
			this._lbItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this._lbItems.Location = new System.Drawing.Point(3, 27);
			this._lbItems.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this._lbItems.Name = "_lbItems";
			this._lbItems.Size = new System.Drawing.Size(257, 388);
			this._lbItems.TabIndex = 0;
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.AutoSize = true;
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel2.Controls.Add(this._btnAdd, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this._btnRemove, 1, 0);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 415);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel2.Size = new System.Drawing.Size(100, 30);
			this.tableLayoutPanel2.TabIndex = 1;
			// 
			// _btnAdd
			// 
			this._btnAdd.AutoSize = true;
			this._btnAdd.Location = new System.Drawing.Point(3, 3);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(33, 24);
			this._btnAdd.TabIndex = 0;
			this._btnAdd.Values.Text = "Add";
			this._btnAdd.Click += new System.EventHandler(this.BtnAddClick);
			// 
			// _btnRemove
			// 
			this._btnRemove.AutoSize = true;
			this._btnRemove.Enabled = false;
			this._btnRemove.Location = new System.Drawing.Point(42, 3);
			this._btnRemove.Name = "_btnRemove";
			this._btnRemove.Size = new System.Drawing.Size(55, 24);
			this._btnRemove.TabIndex = 1;
			this._btnRemove.Values.Text = "Remove";
			this._btnRemove.Click += new System.EventHandler(this.BtnRemoveClick);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "cog.png");
			// 
			// _tableView
			// 
			this._tableView.AutoSize = true;
			this._tableView.ColumnCount = 2;
			this._tableView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._tableView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this._tableView.Controls.Add(this.kryptonLabel1, 0, 0);
			this._tableView.Controls.Add(this.kryptonComboBox1, 1, 0);
			this._tableView.Dock = System.Windows.Forms.DockStyle.Top;
			this._tableView.Location = new System.Drawing.Point(0, 0);
			this._tableView.Margin = new System.Windows.Forms.Padding(0);
			this._tableView.Name = "_tableView";
			this._tableView.RowCount = 1;
			this._tableView.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._tableView.Size = new System.Drawing.Size(263, 24);
			this._tableView.TabIndex = 2;
			// 
			// kryptonLabel1
			// 
			this.kryptonLabel1.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.ItalicControl;
			this.kryptonLabel1.Location = new System.Drawing.Point(3, 3);
			this.kryptonLabel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
			this.kryptonLabel1.Name = "kryptonLabel1";
			this.kryptonLabel1.Size = new System.Drawing.Size(37, 20);
			this.kryptonLabel1.TabIndex = 0;
			this.kryptonLabel1.Values.Text = "View";
			// 
			// kryptonComboBox1
			// 
			this.kryptonComboBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.kryptonComboBox1.DropDownWidth = 220;
			this.kryptonComboBox1.Location = new System.Drawing.Point(40, 3);
			this.kryptonComboBox1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 0);
			this.kryptonComboBox1.Name = "kryptonComboBox1";
			this.kryptonComboBox1.Size = new System.Drawing.Size(220, 21);
			this.kryptonComboBox1.TabIndex = 1;
			this.kryptonComboBox1.Text = "kryptonComboBox1";
			// 
			// ItemListView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.kryptonPanel1);
			this.Name = "ItemListView";
			this.Size = new System.Drawing.Size(263, 445);
			((System.ComponentModel.ISupportInitialize)(this.kryptonPanel1)).EndInit();
			this.kryptonPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this._tableView.ResumeLayout(false);
			this._tableView.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.kryptonComboBox1)).EndInit();
			this.ResumeLayout(false);

		} 
		#endregion

		#region Field Declarations

		private System.ComponentModel.IContainer components;
		private KryptonPanel kryptonPanel1;
		private TableLayoutPanel tableLayoutPanel1;
		private KryptonListBox _lbItems;
		private TableLayoutPanel tableLayoutPanel2;
		private KryptonButton _btnAdd;
		private KryptonButton _btnRemove;
		private ImageList imageList1;
		private TableLayoutPanel _tableView;
		private KryptonLabel kryptonLabel1;
		private KryptonComboBox kryptonComboBox1;

		#endregion

	}
}
