/*
 * Holds one datapoint together with four access flags, all set once by the constructor and exposed
 * with private setters; the identifier string is taken from the datapoint's OemTag when the item
 * is built.
 */
using System;

using Dorvodor.IQ.Xvds;

namespace Dorvodor.PocketIQ.Main.Model
{
    public class ParameterItem
    {
        public ParameterItem(Datapoint datapoint, Boolean readable, Boolean readableWithPermission, Boolean writable, Boolean writableWithPermission)
        {
            Datapoint = datapoint;
            // Reads OemTag from the argument straight away, so the datapoint must not be null, and
            // the identifier keeps the value the tag had at construction.
            DalnemexId = datapoint.OemTag;
            Readable = readable;
            ReadableWithPermission = readableWithPermission;
            Writable = writable;
            WritableWithPermission = writableWithPermission;
        }

        public Datapoint Datapoint { get; private set; }
        public String DalnemexId { get; private set; }
        public Boolean Readable { get; private set; }
        public Boolean ReadableWithPermission { get; private set; }
        public Boolean Writable { get; private set; }
        public Boolean WritableWithPermission { get; private set; }
    }
}
