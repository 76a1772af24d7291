/*
 * Edits terminal input in a rich text box while keeping _backingText, a parallel buffer with one
 * entry per displayed character, so the raw characters to send can be rebuilt from what is shown.
 * A non-printable character is shown as a multi-character representation from TerminalSystem and
 * stored as that raw character repeated once per displayed character. A bracketed group such as
 * [abc] is shown literally and stored as an opening marker, one inner marker per character, and a
 * closing marker. InsertBackingText writes both buffers and GetBackingText reads them back, while
 * the key, selection and mouse handlers stop edits, caret moves and highlights from splitting a
 * representation or group. OnPreviewKeyDown must record the selection before the key handlers edit
 * the backing text from it, and _iChangedSelection marks selection changes made by this code so
 * OnSelectionChanged ignores them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using System.Drawing;
using TorteDex.SensorExplorer.Model.Tools.Terminal;

namespace TorteDex.SensorExplorer.Views.Terminal
{
    public class ToSendTextBox : KryptonRichTextBox
    {
        /// <summary>
        /// Background restored after a gray highlight, and after any selection change that leaves
        /// no text selected.
        /// </summary>
        private readonly Color NormalBackColor = Color.White;

        /// <summary>
        /// Holds one char for every char of the displayed Text at the same index, which lets
        /// indexes from SelectionStart and SelectionLength be used directly on it.
        /// </summary>
        private readonly StringBuilder _backingText = new StringBuilder();

        /// <summary>
        /// Marks the '[' of a bracket group in the backing text, so GetBackingText turns it back
        /// into '['.
        /// </summary>
        private const char OpenBracketAlternativeChar = 'þ';
        /// <summary>
        /// Marks the ']' that closes a bracket group in the backing text.
        /// </summary>
        private const char CloseBracketAlternativeChar = 'ÿ';
        /// <summary>
        /// Stands for every character between the brackets of a group; GetBackingText reads the
        /// real character from Text at the same index.
        /// </summary>
        private const char CommandParameterInnerAlternativeChar = 'ý';

        /// <summary>
        /// Selection captured in OnPreviewKeyDown, before the control applies the key, so later
        /// handlers know what the key acted on.
        /// </summary>
        private int _preservedSelectionStart;
        private int _preservedSelectionLength;
        /// <summary>
        /// Set around selection changes made by this code so OnSelectionChanged does not treat them
        /// as user selections and adjust them again.
        /// </summary>
        private bool _iChangedSelection;
        /// <summary>
        /// While true, OnKeyPress does not insert typed characters into the backing text.
        /// </summary>
        private bool _isMouseDown;

        public ToSendTextBox()
        {
            // Mouse events are taken from the wrapped RichTextBox, which is the control that
            // receives the clicks.
            RichTextBox.MouseDown += RichTextBoxMouseDown;
            RichTextBox.MouseUp += RichTextBoxMouseUp;
            RichTextBox.MouseDoubleClick += RichTextBoxMouseDoubleClick;
        }
        
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Turned off so a drag does not snap to whole words, which would ignore the token
            // boundaries enforced here.
            AutoWordSelection = false;

            // Text inserted before the control is created is saved in its raw form, the box is
            // emptied, and the text is inserted again. Clear leaves Text empty, which
            // OnTextChanged answers by clearing _backingText, so the reinserted text is not added
            // on top of the old backing entries.
            string backupText = GetBackingText();
            AppendText("temp");
            Clear();
            InsertBackingText(backupText);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);

            // Return if selection wasn't user initiated.
            if (_iChangedSelection)
            {
                return;
            }

            // Return to normal if mouse click with no selection of text (back to formatted coloring)
            if (SelectionLength == 0)
            {
                SelectionBackColor = NormalBackColor;
                return;
            }
            
            // A real selection is widened so it never starts or ends inside a representation or a
            // bracket group.
            EnsureHighlightedAreaIsAcceptable();

        }

        protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
        {
            // Recorded here because by KeyPress time a backspace or paste may already have changed
            // SelectionStart and SelectionLength.
            _preservedSelectionStart = SelectionStart;
            _preservedSelectionLength = SelectionLength;
            base.OnPreviewKeyDown(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            const Keys insertLine = Keys.Control | Keys.Shift | Keys.Return;
            const Keys insertCarriageReturn = Keys.Control | Keys.Return;
            // Ctrl+Shift+Enter and Ctrl+Enter insert a raw line feed or carriage return through
            // InsertBackingText, so they get a display representation and backing entries.
            // Returning true stops the control from handling the key itself.
            if (keyData == insertLine)
            {
                InsertBackingText("\n");
                return true;
            }

            if (keyData == insertCarriageReturn)
            {
                InsertBackingText("\r");
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Capture the delete key we're going to treat it as a backspace so handle it.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
                // Deletion is done entirely here, with Handled set so the control does not delete
                // a character of its own.
                HandleDeleteKeyDown();
            }

            // Block off the return key from being pressed.
            if (e.KeyCode == Keys.Return)
            {
                // Enter and the up and down arrows are swallowed, which keeps the input on one
                // line.
                e.Handled = true;
            }

            // Block off the arrow key pressing.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Left checks the character just before the caret and Right the one at it, because
                // these are the characters the caret would cross.
                int index = SelectionStart + (e.KeyCode == Keys.Left ? -1 : 0);
                if (index >= 0 && index < _backingText.Length)
                {
                    char c = _backingText[index];
                    if (!TerminalSystem.IsPrintableChar(c))
                    {
                        // Crossing a bracket marker jumps over the whole group. Left scans back
                        // from the character before the marker to an opening marker and puts the
                        // caret on it; Right scans forward to a closing marker and puts the caret
                        // just after it.
                        if (c == OpenBracketAlternativeChar || c == CloseBracketAlternativeChar)
                        {
                            if (e.KeyCode == Keys.Left)
                            {
                                int innerIndex = index - 1;
                                while (true)
                                {
                                    if (_backingText[innerIndex] == OpenBracketAlternativeChar)
                                    {
                                        SelectionStart = innerIndex;
                                        break;
                                    }
                                    innerIndex--;
                                }
                            }
                            else
                            {
                                int innerIndex = index + 1;
                                while (true)
                                {
                                    if (_backingText[innerIndex] == CloseBracketAlternativeChar)
                                    {
                                        SelectionStart = innerIndex + 1;
                                        break;
                                    }
                                    innerIndex++;
                                }
                            }
                        }
                        else
                        {
                            // A representation is crossed in one step: with a four-character
                            // representation before the caret at 10, Left moves the caret to 6.
                            string s = TerminalSystem.GetDisplayableRepresentation(c);

                            if (e.KeyCode == Keys.Left)
                            {
                                _iChangedSelection = true;
                                SelectionStart -= s.Length;
                                _iChangedSelection = false;
                            }
                            else
                            {
                                _iChangedSelection = true;
                                SelectionStart += s.Length;
                                _iChangedSelection = false;
                            }
                        }

                        // Handled stops the default one-character move from being added on top of
                        // the jump.
                        e.Handled = true;
                    }
                }
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Handler for the return key press, well we don't want to print this so don't allow it to be processed
            if (e.KeyChar == '\r')
            {
                // Returning before base.OnKeyPress keeps the carriage return out of both the
                // display and the backing text.
                return;
            }

            // Mono removes the char before the caret after KeyPress, where Windows has removed it
            // before; it is removed here instead, so the code below sees the same state.
            if (e.KeyChar == '\b' && _preservedSelectionLength == 0 && SelectionStart == _preservedSelectionStart && SelectionStart > 0)
            {
                _iChangedSelection = true;
                Select(SelectionStart - 1, 1);
                SelectedText = "";
                _iChangedSelection = false;
                e.Handled = true;
            }

            // The next four cases handle the manual manipulation of the backing text.
            // If this event was caused by the handler set as a delete key handler then most of this code is going to be
            // bypassed and the string should already be removed.

            if (e.KeyChar == '\b' && _backingText.Length > 0 && (_preservedSelectionStart != 0 || _preservedSelectionLength > 0))
            {
                if (_preservedSelectionLength == 0)
                {
                    // By now the control has already removed one displayed character, so the caret
                    // sits one to the left of _preservedSelectionStart.
                    char c = _backingText[_preservedSelectionStart - 1];
                    if (c != OpenBracketAlternativeChar && c != CloseBracketAlternativeChar)
                    {
                        string s = TerminalSystem.GetDisplayableRepresentation(c);
                        // Removes the whole representation from the backing text and the rest of
                        // it from the display. Example: representation length 4 and caret at 10;
                        // after the control's deletion the caret is at 9, backing removes 6 to 9
                        // and display removes 6 to 8.
                        _backingText.Remove(SelectionStart - (s.Length - 1), s.Length);

                        _iChangedSelection = true;
                        Select(SelectionStart - (s.Length - 1), s.Length - 1);
                        SelectedText = "";
                        SelectionBackColor = NormalBackColor;
                        _iChangedSelection = false;
                    }
                    else
                    {
                        // Remove with some of the keys
                        int innerIndex = SelectionStart - 1;
                        while (true)
                        {
                            if (_backingText[innerIndex] == OpenBracketAlternativeChar)
                            {
                                int endLocation = SelectionStart;
                                _iChangedSelection = true;
                                Select(innerIndex, endLocation - innerIndex);
                                SelectedText = "";
                                SelectionBackColor = NormalBackColor;
                                _iChangedSelection = false;

                                _backingText.Remove(innerIndex, (endLocation - innerIndex) + 1);
                                break;
                            }
                            innerIndex--;
                        }
                    }
                }
                else
                {
                    // With a selection the control deletes the selected text itself, so only the
                    // backing text is updated.
                    _backingText.Remove(_preservedSelectionStart, _preservedSelectionLength);
                }
            }
            else if (!_isMouseDown && e.KeyChar != '\b')
            {
                // If this key was not caused by the mouse pressing to move selection then process this input as a normal key input
                // Normal Ascii Key input Insertion.
                if (e.KeyChar == 24)
                {
                    _backingText.Remove(_preservedSelectionStart, _preservedSelectionLength);
                }
                else if (e.KeyChar == 22)
                {
                    if (_preservedSelectionLength > 0)
                    {
                        _backingText.Remove(_preservedSelectionStart, _preservedSelectionLength);                        
                    }
                    _backingText.Insert(_preservedSelectionStart, Clipboard.GetText());
                }
                else
                {
                    // The control inserts the typed character after this handler runs, so
                    // SelectionStart is still the insertion point.
                    _backingText.Insert(SelectionStart, e.KeyChar);
                }
            }

            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Once the display is empty the backing text is emptied too, which keeps the two
            // lengths equal after Clear or any other full wipe.
            if (Text.Length == 0)
            {
                _backingText.Clear();
            }

            base.OnTextChanged(e);
        }

        void RichTextBoxMouseUp(object sender, MouseEventArgs e)
        {
            _isMouseDown = false;
            // A plain click may land inside a representation or group, so the caret is moved to a
            // valid position.
            if (SelectionLength == 0)
            {
                EnsureCaretIsPlacedInAcceptablePosition();
            }
        }

        void RichTextBoxMouseDown(object sender, MouseEventArgs e)
        {
            _isMouseDown = true;
        }

        void RichTextBoxMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Cancels the word selection a double click would make; the flag keeps
            // OnSelectionChanged from reacting to the collapse.
            _iChangedSelection = true;
            SelectionLength = 0;
            _iChangedSelection = false;
        }

        public void ClearSelectedText()
        {
            // Removes the same index range from both buffers, which holds because they share
            // indexes.
            _backingText.Remove(SelectionStart, SelectionLength);
            _iChangedSelection = true;
            SelectedText = "";
            _iChangedSelection = false;
        }

        public string GetSelectedBackingText()
        {
            // Walks the selected range and adds each representation or marker once, skipping the
            // rest of a representation's repeated entries. The result keeps the marker chars for
            // bracket groups rather than their visible text.
            StringBuilder s = new StringBuilder();
            int index = SelectionStart;
            while (index < SelectionStart + SelectionLength)
            {
                char c = _backingText[index];
                s.Append(c);
                string tempText = TerminalSystem.GetDisplayableRepresentation(c);
                if (c != OpenBracketAlternativeChar && c != CloseBracketAlternativeChar && c != CommandParameterInnerAlternativeChar)
                {
                    index += tempText.Length;
                }
                else
                {
                    index++;
                }
            }

            return s.ToString();
        }

        private void HandleDeleteKeyDown()
        {
            // A caret at or past the end of the backing text has nothing after it to delete.
            if (_preservedSelectionStart >= _backingText.Length)
            {
                return;
            }

            // They have selected a single thing.
            if (_preservedSelectionLength == 0)
            {
                // Looks at the character just after the caret, which is what Delete removes.
                char c = _backingText[_preservedSelectionStart];
                if (c != OpenBracketAlternativeChar)
                {
                    // The whole representation starting at the caret is removed from both buffers
                    // at once; the control has not deleted anything because OnKeyDown marked the
                    // key handled.
                    string s = TerminalSystem.GetDisplayableRepresentation(c);
                    _backingText.Remove(_preservedSelectionStart, s.Length);

                    _iChangedSelection = true;
                    Select(_preservedSelectionStart, s.Length);
                    SelectedText = "";
                    SelectionBackColor = NormalBackColor;
                    _iChangedSelection = false;
                }
                else
                {
                    // Remove with some of the keys
                    int innerIndex = _preservedSelectionStart + 1;
                    while (true)
                    {
                        if (_backingText[innerIndex] == CloseBracketAlternativeChar)
                        {
                            int endLocation = innerIndex - _preservedSelectionStart + 1;
                            _iChangedSelection = true;
                            Select(_preservedSelectionStart, endLocation);
                            SelectedText = "";
                            _iChangedSelection = false;

                            SelectionBackColor = NormalBackColor;
                            _backingText.Remove(_preservedSelectionStart, endLocation);
                            break;
                        }
                        innerIndex++;
                    }
                }

            }
            else
            {
                // The preserved selection is removed from both buffers.
                _backingText.Remove(_preservedSelectionStart, _preservedSelectionLength);
                SelectedText = "";
            }
        }

        private void EnsureHighlightedAreaLeftSideIsAcceptable()
        {
            // A selection starting at index 0 cannot cut into anything on its left.
            if (SelectionStart == 0)
            {
                // Don't need to ensure any left side is acceptable. This will always be true.
                return;
            }

            char previous = _backingText[SelectionStart - 1];
            char current = _backingText[SelectionStart];

            // If its not a non-printable char then we don't need to make any changes.
            if (TerminalSystem.IsPrintableChar(previous) || previous == CloseBracketAlternativeChar)
            {
                return;
            }

            // The most common case, they're cutting off the open bracket so selection should be extended to include it.
            if (previous == OpenBracketAlternativeChar)
            {
                _iChangedSelection = true;
                SelectionStart -= 1;
                _iChangedSelection = false;
                return;
            }

            // Starting inside a group moves the start back to the group's opening marker, so the
            // whole group is selected.
            if (previous == CommandParameterInnerAlternativeChar)
            {
                int innerIndex = SelectionStart - 1;
                while (true)
                {
                    char c = _backingText[innerIndex];
                    if (c == OpenBracketAlternativeChar)
                    {
                        _iChangedSelection = true;
                        SelectionStart = innerIndex;
                        _iChangedSelection = false;
                        return;
                    }
                    innerIndex--;
                }
            }

            // Otherwise the character before the selection belongs to a representation; if the one
            // at the start does too, the start moves back to where that representation begins.
            if (!TerminalSystem.IsPrintableChar(current))
            {
                int indexOffset = LocateStartingIndexOfHiddenCharacterDisplayString(SelectionStart);
                _iChangedSelection = true;
                SelectionStart = indexOffset;
                _iChangedSelection = false;
            }
        }

        /// <summary>
        /// Returns the index where the representation covering currentCharIndex begins. It first
        /// slides left to the start of the run of non-printable entries, then steps forward one
        /// representation at a time.
        /// </summary>
        private int LocateStartingIndexOfHiddenCharacterDisplayString(int currentCharIndex)
        {
            int beginningOfDisplayableRepresentationStartPoint;

            // Decrement the starting point until we get to the first thing we can trust.
            int sliderIndex = currentCharIndex;
            while (true)
            {
                if (sliderIndex == 0)
                {
                    // this would means the string
                    // started on a printable or opening bracket
                    beginningOfDisplayableRepresentationStartPoint = 0;
                    break;
                }
                char tempChar = _backingText[sliderIndex - 1];
                if (TerminalSystem.IsPrintableChar(tempChar) || tempChar == CloseBracketAlternativeChar)
                {
                    beginningOfDisplayableRepresentationStartPoint = sliderIndex;
                    break;
                }
                // Stops at index 0 or just after a printable character or closing marker, since a
                // run of representations can only begin there.
                sliderIndex--;
            }

            int currentIndex = beginningOfDisplayableRepresentationStartPoint;
            while (true)
            {
                char c = _backingText[currentIndex];
                string s = TerminalSystem.GetDisplayableRepresentation(c);
                // Example: a run starting at 5 holding two representations of length 3 covers 5 to
                // 7 and 8 to 10; for index 9 the first step gives 8, which is not past 9, and the
                // second gives 11, so 8 is returned.
                if (currentIndex + s.Length > currentCharIndex)
                {
                    return currentIndex;
                }

                currentIndex += s.Length;
            }
        }

        private void EnsureHighlightedAreaRightSideIsAcceptable()
        {
            if (SelectionLength > 1)
            {
                _iChangedSelection = false;
            }

            // A selection reaching past the end of the backing text is left unchanged.
            if (SelectionStart + SelectionLength > _backingText.Length)
            {
                return;
            }

            // Checks the last selected character, since that is the one that could cut a token in
            // half.
            char previous = _backingText[SelectionStart + SelectionLength - 1];

            // No need to do anything our ending location is not cutting off the close bracket if its there.
            if (TerminalSystem.IsPrintableChar(previous) || previous == CloseBracketAlternativeChar)
            {
                return;
            }

            // Adjust selection to also highlight the close bracket.
            if (previous == OpenBracketAlternativeChar || previous == CommandParameterInnerAlternativeChar)
            {
                int innerIndex = SelectionStart + SelectionLength - 1;
                while (true)
                {
                    char c = _backingText[innerIndex];
                    if (c == CloseBracketAlternativeChar)
                    {
                        _iChangedSelection = true;
                        SelectionLength = (innerIndex - SelectionStart) + 1;
                        _iChangedSelection = false;
                        return;
                    }
                    innerIndex++;
                }
            }

            if (!TerminalSystem.IsPrintableChar(previous))
            {
                // A selection ending inside a representation grows to its end. Example: start 2
                // and length 5 end on index 6; if that representation starts at 5 with length 3,
                // the new length is 5 - 2 + 3 = 6, ending at 7.
                int indexOffset = LocateStartingIndexOfHiddenCharacterDisplayString(SelectionStart + SelectionLength - 1);
                string s = TerminalSystem.GetDisplayableRepresentation(previous);
                _iChangedSelection = true;
                SelectionLength = indexOffset - SelectionStart + s.Length;
                _iChangedSelection = false;
            }

        }

        private void EnsureHighlightedAreaIsAcceptable()
        {
            EnsureHighlightedAreaLeftSideIsAcceptable();
            EnsureHighlightedAreaRightSideIsAcceptable();
        }
        
        private void EnsureCaretIsPlacedInAcceptablePosition()
        {
            // A caret at either end of the text cannot split a token.
            if (SelectionStart == _backingText.Length)
            {
                return;
            }

            if (SelectionStart == 0)
            {
                return;
            }

            char previous = _backingText[SelectionStart - 1];
            char current = _backingText[SelectionStart];

            // A caret inside a group, after its opening marker or an inner marker, moves to just
            // past the closing marker.
            if (previous == CommandParameterInnerAlternativeChar || previous == OpenBracketAlternativeChar)
            {
                int innerIndex = SelectionStart;
                while (true)
                {
                    char c = _backingText[innerIndex];

                    if (c == CloseBracketAlternativeChar)
                    {
                        _iChangedSelection = true;
                        SelectionStart = innerIndex + 1;
                        SelectionBackColor = NormalBackColor;
                        _iChangedSelection = false;
                        return;
                    }

                    // else just keep moving the slider
                    innerIndex++;
                }
            }

            // The next item is not a displayable character (is some sort of key to add a displayed symbol) so we're going to move the selection
            // forward one as to not special case the character.
            if (!TerminalSystem.IsPrintableChar(previous) && !TerminalSystem.IsPrintableChar(current) && current != OpenBracketAlternativeChar)
            {
                // With non-printable entries on both sides, the caret moves to the end of the
                // representation holding the character at the caret. On an exact boundary between
                // two representations this means past the following one.
                int indexOffset = LocateStartingIndexOfHiddenCharacterDisplayString(SelectionStart);
                string s = TerminalSystem.GetDisplayableRepresentation(current);
                _iChangedSelection = true;
                SelectionStart = indexOffset + s.Length;
                SelectionBackColor = NormalBackColor;
                _iChangedSelection = false;
            }
        }


        /// <summary>
        /// Writes text into the display at the caret and matching entries into the backing text.
        /// isInBracketGroup is local, so a '[' without ']' affects only the rest of this call.
        /// </summary>
        public void InsertBackingText(string text)
        {
            bool isInBracketGroup = false;
            foreach (char c in text)
            {
                // Saved because setting SelectedText moves the caret past the inserted text, while
                // the backing entries must go where the text began.
                int originalSelectionStart = SelectionStart;
                char backingChar = c;
                string s = c.ToString();
                if (c == '[')
                {
                    isInBracketGroup = true;
                }
                if (!isInBracketGroup)
                {
                    // Outside a group a character is shown as its display representation, and
                    // multi-character representations are highlighted in light gray.
                    s = TerminalSystem.GetDisplayableRepresentation(c);
                    if (s.Length > 1)
                    {
                        SelectionBackColor = Color.LightGray;
                        _iChangedSelection = true;
                        SelectedText = s;
                        _iChangedSelection = false;
                        SelectionBackColor = NormalBackColor;
                    }
                    else
                    {
                        _iChangedSelection = true;
                        SelectedText = s;
                        _iChangedSelection = false;
                    }
                }
                else
                {
                    if (c == '[')
                    {
                        // The gray background set at '[' stays on while the group's characters are
                        // written and is reset only after ']' is written.
                        SelectionBackColor = Color.LightGray;
                        backingChar = OpenBracketAlternativeChar;
                        _iChangedSelection = true;
                        SelectedText = c.ToString();
                        _iChangedSelection = false;
                    }
                    else if (c == ']')
                    {
                        _iChangedSelection = true;
                        SelectedText = c.ToString();
                        _iChangedSelection = false;
                        SelectionBackColor = NormalBackColor;
                        isInBracketGroup = false;
                        backingChar = CloseBracketAlternativeChar;
                    }
                    else
                    {
                        _iChangedSelection = true;
                        SelectedText = c.ToString();
                        _iChangedSelection = false;
                        backingChar = CommandParameterInnerAlternativeChar;
                    }
                }

                // The backing char is repeated once per displayed character, keeping the
                // one-to-one index match; a four-character representation yields four copies.
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < s.Length; i++)
                {
                    stringBuilder.Append(backingChar);
                }

                _backingText.Insert(originalSelectionStart, stringBuilder.ToString());
            }
        }

        public void SetSelectedBackingText(string s)
        {
            // The current selection is cleared from both buffers first, because InsertBackingText
            // only adds entries.
            if (SelectionLength > 0)
            {
                _backingText.Remove(SelectionStart, SelectionLength);
                _iChangedSelection = true;
                SelectedText = "";
                _iChangedSelection = false;
            }

            InsertBackingText(s);
        }

        /// <summary>
        /// Rebuilds the raw text to send, the reverse of InsertBackingText: markers turn back into
        /// brackets and each representation is output once as its raw character.
        /// </summary>
        public string GetBackingText()
        {
            StringBuilder s = new StringBuilder();

            string backingText = _backingText.ToString();
            {
                int index = 0;
                while (index < backingText.Length)
                {
                    char c = backingText[index];
                    if (c == OpenBracketAlternativeChar)
                    {
                        s.Append('[');
                        index++;
                    }
                    else if (c == CloseBracketAlternativeChar)
                    {
                        s.Append(']');
                        index++;
                    }
                    else if (c == CommandParameterInnerAlternativeChar)
                    {
                        // An inner marker does not keep the original character, so it is read from
                        // the displayed Text at the same index.
                        s.Append(Text[index]);
                        index++;
                    }
                    else if (TerminalSystem.IsPrintableChar(c))
                    {
                        s.Append(c);
                        index++;
                    }
                    else
                    {
                        s.Append(c);
                        // Skips the repeated entries of the representation so the raw character is
                        // output only once.
                        index += TerminalSystem.GetDisplayableRepresentation(c).Length;
                    }
                }
            }
            return s.ToString();
        }
    }
}
