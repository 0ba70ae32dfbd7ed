/*
 * Opens ErrorForm on an exception and checks its title, its OK button and that the exception's
 * message begins label2's text.
 */
using System;
using Xunit;

namespace Zentadex.Tests
{
    public class ErrorFormTests
    {
        [Fact]
        public void ErrorFormOpensWithItsResourcesAndShowsTheException()
        {
            using (var form = new ErrorForm(new InvalidOperationException("The lamp caught fire.")))
            {
                form.Show();
                Assert.Equal("Busylight HTTP - Error", form.Text);
                Assert.Equal("OK", form.Controls["button1"].Text);
                Assert.StartsWith("The lamp caught fire." + Environment.NewLine, form.Controls["label2"].Text);
                // label2 must end at or above lblTodo's top, so the two do not overlap.
                Assert.True(form.Controls["label2"].Bottom <= form.Controls["lblTodo"].Top);
                form.Close();
            }
        }
    }
}
