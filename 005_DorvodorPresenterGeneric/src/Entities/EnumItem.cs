/*
 * Pairs a numeric id with display text; ToString returns the text alone, while
 * CalibrationEnumPresenter sends the Id of the chosen item in its write message.
 */
using System.Diagnostics.CodeAnalysis;

namespace Dorvodor.Presenter.Generic.Entities
{
    public class EnumItem
    {
        int id;
        string value;

        public EnumItem(int id, string value)
        {
            this.id = id;
            this.value = value;
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override string ToString()
        {
            return value;
        }
    }
}
