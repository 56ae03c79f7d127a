using System.Reflection;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using Xunit;

namespace Enterprise.Tests.InteropAMEdmUI
{
    public class ObjectBrowserLayoutTests
    {
        // IAMObjectBrowser2 repeats its base's members first, in the base's native order, so each
        // member of IAMObjectBrowser must sit in the same vtable slot as its copy there.
        [Theory]
        [InlineData("get_SelectedItemID")]
        [InlineData("set_Repository")]
        [InlineData("SelectObjectDlg")]
        public void Base_member_takes_the_slot_that_IAMObjectBrowser2_gives_it(string name)
        {
            MethodInfo own = typeof(IAMObjectBrowser).GetMethod(name);
            MethodInfo repeated = typeof(IAMObjectBrowser2).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            Assert.Equal(Marshal.GetComSlotForMethodInfo(repeated), Marshal.GetComSlotForMethodInfo(own));
        }
    }
}
