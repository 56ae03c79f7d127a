namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Represent AM Navigation view names.
    /// </summary>
    public static class AMLNavigationViewNames
    {
        /// <summary cref="AMLConstBase.AM_NV_NAME_DOCTYPE_FILETYPE"/>
        public const string AM_NV_NAME_DOCTYPE_FILETYPE = "S_NAVVIEW_1_NAME";

        /// <summary cref="AMLConstBase.AM_NV_NAME_STATUS_PERSON"/>
        public const string AM_NV_NAME_STATUS_PERSON = "StatusPerson";

        /// <summary cref="AMLConstBase.AM_NV_NAME_ALL_TODO_LISTS"/>
        public const string AM_NV_NAME_ALL_TODO_LISTS = "AllToDoLists";

        /// <summary cref="AMLConstBase.AM_NV_NAME_MY_TODO_LIST"/>
        public const string AM_NV_NAME_MY_TODO_LIST = "MyToDoList";
    }
}
