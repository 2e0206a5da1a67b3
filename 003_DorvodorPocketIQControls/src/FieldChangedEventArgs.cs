/*
 * Immutable pair of integers, a field number and its value, passed with a field-change event; the
 * constructor stores both without checking them.
 */
using System;

namespace Dorvodor.PocketIQ.Controls
{
    public class FieldChangedEventArgs : EventArgs
    {
        private int field;
        private int value;

        public FieldChangedEventArgs(int field, int value)
        {
            this.field = field;
            this.value = value;
        }

        public int Field
        {
            get { return this.field; }
        }

        public int Value
        {
            get { return this.value; }
        }
    }
}
