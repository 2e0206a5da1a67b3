/*
 * Wraps a Module for display, pairing it with a caller-supplied description and three Category
 * slots. The constructor builds two texts from the module once: the sub-text and the combined
 * module text. After that, both texts are only changed through their setters, apart from the
 * sub-text refill described on its getter. Equality, the hash code and the == and != operators all
 * rest on the wrapped module alone. So two items around the same module match even when their
 * descriptions or categories differ.
 */
namespace Dorvodor.PocketIQ.Main.Model
{
    using System;

    using IQ.Xvds;

    public class ModuleItem : IEquatable<ModuleItem>
    {
        #region Member variables

        private string description;
        private string subText;
        private string completeModuleText;
        private Module module;
        private Category dataListCategory;
        private Category programmableCategory;
        private Category testCategory;

        #endregion

        #region Constructor

        public ModuleItem(Module module, string description)
        {
            this.module = module;
            this.description = description;
            // Both texts are computed once here, so CompleteModuleText keeps this value unless a
            // caller assigns it.
            this.subText = this.GetSubText();
            this.completeModuleText = this.GetCompleteModuleText();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns an empty string when there is no module, and just the name when ApplicationName
        /// is null or empty. Otherwise it returns "Name (Protocol) - ApplicationName": for example,
        /// name "M1", protocol P and application "App" give "M1 (P) - App".
        /// </summary>
        private string GetCompleteModuleText()
        {
            if (this.module == null)
            {
                return string.Empty;
            }

            string moduleText = this.module.Name;

            if (!string.IsNullOrEmpty(this.module.ApplicationName))
            {
                moduleText = string.Format("{0} ({1}) - {2}", moduleText, this.module.Protocol, this.module.ApplicationName);
            }

            return moduleText;
        }

        /// <summary>
        /// Returns an empty string when there is no module; otherwise ApplicationName, which may
        /// itself be null or empty.
        /// </summary>
        private string GetSubText()
        {
            if (this.module == null)
            {
                return string.Empty;
            }

            return this.module.ApplicationName;
        }

        #endregion

        #region ModuleItem properties

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string CompleteModuleText
        {
            get { return this.completeModuleText; }
            set { this.completeModuleText = value; }
        }

        public string SubText
        {
            get 
            {
                // A null or empty value, including one assigned through the setter, is rebuilt
                // from the module on each read. This means assigning "" falls back to the
                // application name rather than clearing the text.
                if (string.IsNullOrEmpty(this.subText))
                {
                    this.subText = this.GetSubText();
                }

                return this.subText; 
            }
            set { this.subText = value; }
        }

        public Module Module
        {
            get { return this.module; }
        }

        public Category DataListCategory
        {
            get { return this.dataListCategory; }
            set { this.dataListCategory = value; }
        }

        public Category ProgrammableCategory
        {
            get { return this.programmableCategory; }
            set { this.programmableCategory = value; }
        }

        public Category TestCategory
        {
            get { return this.testCategory; }
            set { this.testCategory = value; }
        }

        #endregion

        #region IEquatable

        public bool Equals(ModuleItem other)
        {
            if (object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the modules with Module's == operator; description, texts and categories
            // play no part.
            return this.module == other.module;
        }

        public override bool Equals(object obj)
        {
            // The is test fails for null and for other types, so both return false.
            if (!(obj is ModuleItem))
            {
                return false;
            }

            return this.Equals((ModuleItem)obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing only the module, with 0 standing in when the module is
            // null.
            return (this.module == null) ? 0 : this.module.GetHashCode();
        }

        public override string ToString()
        {
            // Shows the description, which may be null.
            return this.Description;
        }

        public static bool operator ==(ModuleItem moduleItem1, ModuleItem moduleItem2)
        {
            // Covers the same instance and the case where both sides are null.
            if (object.ReferenceEquals(moduleItem1, moduleItem2))
            {
                return true;
            }

            // The casts to object keep these null checks from calling this operator recursively.
            if (((object)moduleItem1 == null) || ((object)moduleItem2 == null))
            {
                return false;
            }

            return moduleItem1.Equals(moduleItem2);
        }

        public static bool operator !=(ModuleItem moduleItem1, ModuleItem moduleItem2)
        {
            return !(moduleItem1 == moduleItem2);
        }

        #endregion
    }
}
