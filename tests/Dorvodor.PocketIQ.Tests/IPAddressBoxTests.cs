/*
 * Exercises the four-field IP address box: how its Text and IPAddress follow the fields, and what
 * malformed text does with and without a container. It also covers how an out-of-range field is
 * reported through FieldChanged and which keys a field lets through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Dorvodor.PocketIQ.Controls;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    // The network-adapter screen reads the boxes' Text with IPAddress.Parse and treats "" as not entered.
    [Collection("RootWorkItem")]
    public class IPAddressBoxTests
    {
        [Fact]
        public void TextAndAddressFollowTheFields()
        {
            using (var box = new PocketIPAddressBox())
            {
                // A new box has no field filled, so Text is empty and IPAddress is null.
                Assert.Equal(string.Empty, box.Text);
                Assert.Null(box.IPAddress);

                box.Text = "192.168.1.20";
                Assert.Equal("192.168.1.20", box.Text);
                Assert.Equal(IPAddress.Parse("192.168.1.20"), box.IPAddress);
                // Controls holds one child per octet in order, so index 1 is the second octet.
                Assert.Equal("168", box.Controls[1].Text);

                // A blank field reads as 0 once any field holds a value.
                box.Controls[2].Text = string.Empty;
                Assert.Equal("192.168.0.20", box.Text);

                box.Text = string.Empty;
                Assert.Equal(string.Empty, box.Text);
                Assert.Null(box.IPAddress);
            }
        }

        [Fact]
        public void MalformedTextThrowsOnAScreenAndIsIgnoredInTheDesigner()
        {
            using (var container = new Container())
            using (var box = new PocketIPAddressBox())
            {
                box.Text = "not an address";
                // Not yet added to a container, the box takes malformed text without throwing and
                // shows 255.255.255.255.
                Assert.Equal("255.255.255.255", box.Text);

                // Once the box is in a Container, malformed text throws FormatException and the
                // previous address stays.
                container.Add(box);
                box.Text = "10.1.2.3";
                Assert.Throws<FormatException>(() => box.Text = "ten.one");
                Assert.Equal("10.1.2.3", box.Text);
            }
        }

        // A field above 255 is reported with its value (the screen shows an error), then cleared.
        [Fact]
        public void FieldAboveTwoFiftyFiveIsReportedAndCleared()
        {
            using (var box = new PocketIPAddressBox())
            {
                box.Text = "10.0.0.1";
                var changes = new List<string>();
                box.FieldChanged += (s, e) => changes.Add(e.Field + "=" + e.Value);

                box.Controls[1].Text = "256";
                Assert.Equal(new[] { "2=256", "2=0" }, changes);
                Assert.Equal("10.0.0.1", box.Text);

                changes.Clear();
                box.Controls[3].Text = "255";
                // 255 is in range, so it is reported once and kept.
                Assert.Equal(new[] { "4=255" }, changes);
                Assert.Equal("10.0.0.255", box.Text);
            }
        }

        // Only digits, '.' and backspace reach a field.
        [Fact]
        public void FieldsRefuseLettersAndKeepDigits()
        {
            using (var box = new PocketIPAddressBox())
            {
                foreach (char c in "a1.-")
                {
                    var e = new KeyPressEventArgs(c);
                    // OnKeyPress is protected, so it is called by reflection on the first field.
                    // Only '1' comes back unhandled; 'a', '.' and '-' come back handled.
                    typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(box.Controls[0], new object[] { e });
                    Assert.Equal(c != '1', e.Handled);
                }
            }
        }
    }
}
