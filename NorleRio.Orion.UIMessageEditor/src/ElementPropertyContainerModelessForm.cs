using NorleRio.Orion.Model;
using NorleRio.Orion.UI;

namespace NorleRio.Orion.UIMessageEditor
{
	/// <summary>
	/// The element property window as Orion's main window and the message editor container show it:
	/// modeless (Show(owner)), bound once to a message editor by Initialize, then given the element
	/// to edit by SetElement each time the selection changes. The pages, undo/redo and the closing
	/// on element removal are ElementPropertyContainerForm's.
	/// </summary>
	public class ElementPropertyContainerModelessForm : ElementPropertyContainerForm
	{
		private MessageEditorForm _editor = null;

		public void Initialize(MessageEditorForm messageEditor)
		{
			_editor = messageEditor;
		}

		public void SetElement(ElementModel element)
		{
			Initialize(element, _editor);
		}
	}
}
