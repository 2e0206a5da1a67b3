/*
 * Holds a code entered as consecutive fixed-length sections, with one string per section and the
 * lengths set by the constructor's array. SetCode slices a whole code into the sections and
 * GetCode joins them back together. FormatCodeText applies one keystroke's edit to a single
 * section and moves the caller's section index and caret across section boundaries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Dorvodor.PocketIQ.Main
{
    class CodeEntryHelper
    {
        private readonly int[] sectionLengths;

        private List<string> codeSectionList;

        /// <summary>
        /// Every section starts as an empty string, so the list always has exactly one entry per
        /// length.
        /// </summary>
        public CodeEntryHelper(int[] sectionLengths)
        {
            this.sectionLengths = sectionLengths;
            codeSectionList = new List<string>(sectionLengths.Length);

            for (var i = 0; i < sectionLengths.Count(); i++)
            {
                codeSectionList.Add(string.Empty);
            }
        }

        public void Clear()
        {
            for (var i = 0; i < codeSectionList.Count(); i++)
            {
                codeSectionList[i] = string.Empty;
            }
        }

        public List<string> CodeSectionList { get { return codeSectionList; } }

        public string GetCode()
        {
            var code = string.Empty;

            for (var i = 0; i < codeSectionList.Count(); i++)
            {
                code += codeSectionList[i];
            }

            return code;
        }

        /// <summary>
        /// Fills the sections from left to right. A null code leaves them all empty, and a code too
        /// short for the next section stops there: with lengths {4,4}, "ABCDEF" gives "ABCD" and an
        /// empty second section.
        /// </summary>
        public void SetCode(string code)
        {
            Clear();

            var i = 0;

            for (int j = 0; j < codeSectionList.Count(); j++)
            {
                if (code == null)
                    break;

                if (code.Length < i + sectionLengths[j])
                    return;

                codeSectionList[j] = code.Substring(i, sectionLengths[j]);
                i += sectionLengths[j];
            }
        }

        /// <summary>
        /// The text is uppercased with the invariant culture. On backspace with the caret at 0 and
        /// the text unchanged, focus moves to the previous section, which loses its last character
        /// only if it is full. Otherwise, text beyond the section length is cut off, and focus
        /// advances when the caret passes the end. For example, with length 4, "ABCDE" and caret 5
        /// give "ABCD", the next section and caret 0.
        /// </summary>
        public void FormatCodeText(string sectionText, ref int sectionIndex, ref int selectionStart, bool isBackSpace)
        {
            sectionText = sectionText.ToUpper(CultureInfo.InvariantCulture);

            if (isBackSpace)
            {
                if (selectionStart == 0 && sectionIndex > 0 && this.codeSectionList[sectionIndex] == sectionText)
                {
                    sectionIndex--;

                    var length = codeSectionList[sectionIndex].Length;

                    if (length == sectionLengths[sectionIndex])
                        length--;

                    codeSectionList[sectionIndex] = codeSectionList[sectionIndex].Substring(0, length);
                    selectionStart = codeSectionList[sectionIndex].Length;
                }
                else
                {
                    this.codeSectionList[sectionIndex] = sectionText;
                }
            }
            else
            {
                if (sectionText.Length < sectionLengths[sectionIndex])
                {
                    this.codeSectionList[sectionIndex] = sectionText;
                }
                else
                {
                    this.codeSectionList[sectionIndex] = sectionText.Substring(0, sectionLengths[sectionIndex]);

                    if (sectionIndex < sectionLengths.Count() - 1 && selectionStart > sectionLengths[sectionIndex] - 1)
                    {
                        sectionIndex++;
                        selectionStart = 0;
                    }
                }
            }
        }
    }
}
