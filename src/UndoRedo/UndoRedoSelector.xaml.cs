/*
 * Shows the undo or redo history of an undo manager, taken from the service locator, in a list,
 * and lets the user undo or redo several actions with one click. Mode is worked out from Command:
 * ApplicationCommands.Undo picks the undo stack, and any other value picks the redo stack. Changes
 * on the manager are sent through the dispatcher to InvalidateContent, which rebuilds the list and
 * the button tooltip. Clicking a row runs Command once for that row and once for each row above
 * it. Suspend and SuspendReason share one change callback, which either shows why the control is
 * suspended or refreshes the content.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.CustomerSoftware.IdqsFoundations.Undo;
using JaldeMex.BrandIdentity.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using DispatcherHelper = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers.DispatcherHelper;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.UndoRedo
{
	/// <summary>
	/// Interaction logic for UndoRedoSelector.xaml
	/// </summary>
	public partial class UndoRedoSelector : UserControl
	{
		/// <summary>
		/// Command has no change callback, so assigning it does not refresh the list; the next
		/// manager event or suspension change does.
		/// </summary>
		[Localizable(false)]
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(RoutedCommand), typeof(UndoRedoSelector), new UIPropertyMetadata(null));
		[Localizable(false)]
		public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(object), typeof(UndoRedoSelector), new UIPropertyMetadata(null));

		private readonly IUndoManager _undoManager;
		/// <summary>
		/// This is computed on every read; a null or unrelated command counts as Redo.
		/// </summary>
		private UndoRedoMode Mode
		{
			get { return Command == ApplicationCommands.Undo
				? UndoRedoMode.Undo
				: UndoRedoMode.Redo; }
		}

		public RoutedCommand Command
		{
			get { return (RoutedCommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public object Icon
		{
			get { return (object)GetValue(IconProperty); }
			set { SetValue(IconProperty, value); }
		}

		/// <summary>
		/// Suspend and SuspendReason share OnPropertyChanged, so changing either one re-evaluates
		/// the tooltip or the list.
		/// </summary>
		public static readonly DependencyProperty SuspendProperty =
			DependencyProperty.Register("Suspend", typeof(bool), typeof(UndoRedoSelector), 
											new UIPropertyMetadata(false, OnPropertyChanged));
		public bool Suspend
		{
			get { return (bool)GetValue(SuspendProperty); }
			set { SetValue(SuspendProperty, value); }
		}

		public static readonly DependencyProperty SuspendReasonProperty = 
			DependencyProperty.Register("SuspendReason", typeof(SuspendReason), typeof(UndoRedoSelector),
											new UIPropertyMetadata(SuspendReason.NotSuspended, OnPropertyChanged));
		public SuspendReason SuspendReason
		{
			get { return (SuspendReason)GetValue(SuspendReasonProperty); }
			set { SetValue(SuspendReasonProperty, value); }
		}

		#region Constructor

		public UndoRedoSelector()
		{
			InitializeComponent();
			// The manager is resolved once. If it is null, no events are hooked up and
			// InvalidateContent returns early, so the list stays empty.
			_undoManager = CommonServiceLocator.ServiceLocator.Current.GetInstance<IUndoManager>();
			if (_undoManager != null)
			{
				// The handlers go through DispatcherHelper.DispatchNormal rather than being called
				// directly, so the control updates run on the dispatcher.
				_undoManager.CurrentRedoChanged += (s, args) => DispatcherHelper.DispatchNormal(OnCurrentRedoChanged);
				_undoManager.CurrentUndoChanged += (s, args) => DispatcherHelper.DispatchNormal(OnCurrentUndoChanged);
				_undoManager.ClearDone += (s, args) => DispatcherHelper.DispatchNormal(OnCleared);
			}

			lvItems.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
			lvItems.MouseLeftButtonUp += OnMouseLeftButtonUp;
			lvItems.SelectionChanged += OnSelectionChanged;
		}

		#endregion

		#region Handler

		private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Disable the click&drag selection behavior of list view. Use mouse up event instead.
			e.Handled = true;
		}

		private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			ItemContainerGenerator itemContainerGenerator = lvItems.ItemContainerGenerator;

			// The click is mapped to its row by walking up from the element that was hit; a click
			// outside any row returns here.
			ListBoxItem listBoxItem = TreeHelper.FindVisualAncestor<ListBoxItem>(e.OriginalSource as Visual);
			if (listBoxItem == null)
				return;

			var window = TreeHelper.FindVisualAncestor<Window>(this);

			// A row index i means rows 0 through i are handled, e.g. clicking the third row (index
			// 2) executes Command three times.
			int index = itemContainerGenerator.IndexFromContainer(listBoxItem);
			if (index >= 0)
			{
				// Only the action in row 0 is logged, not the clicked one; it is null when that
				// row has no generated container.
				IUndoableAction undoableAction = GetCurrentUndoableAction(0);
				if (undoableAction != null)
					this.LogDebug(UndoRedoHelper.GetUndoRedoActionName(undoableAction));
				// The enclosing Window is passed as the command target, so routing starts from the
				// window rather than from this control.
				for (int i = 0; i <= index; i++)
					Command.Execute(null, window);
			}
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The count fills the format placeholder. Any count of 1 or less, including 0, uses
			// the single-item text.
			int nbItems = lvItems.SelectedItems.Count;
			bool multiSelection = lvItems.SelectedItems.Count > 1;

			string mainText;
			if (Mode == UndoRedoMode.Undo)
			{
				mainText = multiSelection
						 ? LocalizationResources.btnUndoRedoSelectionUndoNItems
						 : LocalizationResources.btnUndoRedoSelectionUndo1Item;
			}
			else
			{
				mainText = multiSelection
						 ? LocalizationResources.btnUndoRedoSelectionRedoNItems
						 : LocalizationResources.btnUndoRedoSelectionRedo1Item;
			}
			txtStatus.Text = string.Format(CultureInfo.CurrentUICulture, mainText, nbItems);
		}

		/// <summary>
		/// Only undo-stack changes matter in Undo mode; redo changes are filtered out by
		/// OnCurrentRedoChanged.
		/// </summary>
		private void OnCurrentUndoChanged()
		{
			if (Mode == UndoRedoMode.Undo)
				InvalidateContent();
		}

		private void OnCurrentRedoChanged()
		{
			if (Mode == UndoRedoMode.Redo)
				InvalidateContent();
		}

		/// <summary>
		/// Clearing can affect both stacks, so this handler refreshes in either mode.
		/// </summary>
		private void OnCleared()
		{
			InvalidateContent();
		}

		/// <summary>
		/// When Suspend is set, the tooltip shows the reason and the list is left as it is.
		/// Otherwise the list and the action tooltip are rebuilt. Changing only SuspendReason while
		/// Suspend is false also causes a rebuild.
		/// </summary>
		private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var ctrl = d as UndoRedoSelector;
			if (ctrl == null)
				return;

			if(ctrl.Suspend)
				ctrl.NotifySuspensionReason(ctrl.SuspendReason);
			else
				ctrl.InvalidateContent();
		}

		/// <summary>
		/// The ItemsSource is replaced with a fresh snapshot each time. The tooltip is only
		/// overwritten when not suspended, so a suspension message survives stack changes.
		/// </summary>
		private void InvalidateContent()
		{
			if (_undoManager == null)
				return;

			lvItems.ItemsSource = GetUndoableActions();
		    if(!Suspend)
			    btn.ToolTip = GetFirstActionDescription();
		}

		#endregion Handler

		#region Suspension

		/// <summary>
		/// RungIlConnected and ConfigurationDirty use their own messages. The other listed reasons
		/// insert a part name into tooltipControlInEdition. NotSuspended, and any value not listed,
		/// leave the tooltip empty.
		/// </summary>
		public void NotifySuspensionReason(SuspendReason controlInEdition)
		{
			string tooltip = string.Empty;
			switch (controlInEdition)
			{
				case SuspendReason.RungIlConnected:
					tooltip = LocalizationResources.tooltipSuspendReasonRungIlConnected;
					break;
				case SuspendReason.IlComment:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonIlComment);
					break;
				case SuspendReason.IlLine:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonIlLine);
					break;
				case SuspendReason.LadderComment:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonLadderComment);
					break;
				case SuspendReason.LadderDescriptor:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonLadderDecriptor);
					break;
				case SuspendReason.LadderSymbol:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonLadderSymbol);
					break;
				case SuspendReason.PouComment:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonPouComment);
					break;
				case SuspendReason.PouName:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonPouName);
					break;
				case SuspendReason.RungComment:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonRungComment);
					break;
				case SuspendReason.RungLabelNumber:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonRungLabelNumber);
					break;
				case SuspendReason.RungName:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonRungName);
					break;
				case SuspendReason.TreeViewName:
					tooltip = string.Format(LocalizationResources.tooltipControlInEdition, LocalizationResources.tooltipSuspendReasonTreeViewName);
					break;
                 case SuspendReason.ConfigurationDirty:
                     tooltip = LocalizationResources.tooltipConfigurationDirty;
                    break;
				case SuspendReason.NotSuspended:
					break;
			}

            btn.ToolTip = tooltip;
		}

		#endregion

		/// <summary>
		/// Returns the action shown in row i, or null when no container exists for that row, e.g.
		/// when the list is empty.
		/// </summary>
		private IUndoableAction GetCurrentUndoableAction(int i)
		{
			var item = (ContentControl)lvItems.ItemContainerGenerator.ContainerFromIndex(i);
			if(item != null)
				return (IUndoableAction)item.Content;
			return null;
		}
		
		/// <summary>
		/// Copies the items to a List, so later changes to the stack show up only after the next
		/// InvalidateContent.
		/// </summary>
		private IList<IUndoableAction> GetUndoableActions()
		{
			IUndoableActionStack stack;
			if (Mode == UndoRedoMode.Undo)
				stack = _undoManager.UndoStack;
			else
				stack = _undoManager.RedoStack;

			return stack.OfType<IUndoableAction>().ToList();
		}

        private string GetFirstActionDescription()
        {
            if (Mode == UndoRedoMode.Undo)
                return GetTextFromStack(_undoManager.UndoStack, LocalizationResources.undoDescription);

            return GetTextFromStack(_undoManager.RedoStack, LocalizationResources.redoDescription);
        }

        /// <summary>
        /// The prefix is a format string that receives the UserVisibleName.Default of the first
        /// action in the stack's enumeration order; an empty stack gives an empty tooltip.
        /// </summary>
        private static string GetTextFromStack(IUndoableActionStack stack, string prefix)
        {
            var actions = stack.OfType<IUndoableAction>();
            if(!actions.Any())
				return string.Empty;

            var first = actions.First();
            if (first == null)
                return string.Empty;

            return string.Format(prefix, first.UserVisibleName.Default);
        }
	}
}
