/*
 * Checks that the registration dialog refuses a code it does not accept, with a message, and
 * neither raises Registered nor shows its registered label.
 */
using System;
using System.Windows.Forms;
using SPROCFunctions;
using Xunit;

namespace SPROCFunctions.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void WrongKeyIsRefusedAndNothingIsRegistered()
        {
            using (frmRegister register = new frmRegister())
            {
                bool registered = false;
                // The flag records whether Registered fires, which must not happen for a refused
                // code.
                register.Registered += (s, e) => registered = true;
                register.Show();
                Dialogs.Field<TextBox>(register, "txtRegCode").Text = "0123456789ABCDEF0123456789ABCDEF";
                var shown = Dialogs.Answer(() => Dialogs.Call(register, "btnRegister_Click", register, EventArgs.Empty));
                Assert.Equal(new[] { "Product registration failed..." }, shown);
                Assert.False(registered);
                Assert.False(Dialogs.Field<Label>(register, "lblRegistered").Visible);
            }
        }
    }
}
