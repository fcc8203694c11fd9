namespace UploadMiniUi.UploadMiniUi_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2602")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {
        private string[] _typeNameTable;
        private global::System.Type[] _typeTable;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock(_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
                {
                    return xamlType;
                }
                var typeIndex = LookupTypeIndexByType(type);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                var userType = xamlType as XamlUserType;
                if (xamlType == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType otherXamlType = CheckOtherMetadataProvidersForType(type);
                    if (otherXamlType != null &&
                        (otherXamlType.IsConstructible || xamlType == null))
                    {
                        xamlType = otherXamlType;
                    }
                }
                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }
        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType;
            lock(_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
                {
                    return xamlType;
                }
                var typeIndex = LookupTypeIndexByName(typeName);
                if (typeIndex != -1)
                {
                    xamlType = CreateXamlType(typeIndex);
                }
                var userType = xamlType as XamlUserType;
                if (xamlType == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
                {
                    global::Microsoft.UI.Xaml.Markup.IXamlType otherXamlType = CheckOtherMetadataProvidersForName(typeName);
                    if (otherXamlType != null &&
                        (otherXamlType.IsConstructible || xamlType == null))
                    {
                        xamlType = otherXamlType;
                    }
                }
                if (xamlType != null)
                {
                    _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                    _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
                }
            }
            return xamlType;
        }
        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }
            global::Microsoft.UI.Xaml.Markup.IXamlMember xamlMember;
            lock(_xamlMembers)
            {
                if (_xamlMembers.TryGetValue(longMemberName, out xamlMember))
                {
                    return xamlMember;
                }
                xamlMember = CreateXamlMember(longMemberName);
                if (xamlMember != null)
                {
                    _xamlMembers.Add(longMemberName, xamlMember);
                }
            }
            return xamlMember;
        }
        private void InitTypeTables()
        {
            _typeNameTable = new string[53]  {
                "Microsoft.UI.Xaml.Controls.XamlControlsResources",
                "Microsoft.UI.Xaml.ResourceDictionary",
                "Object",
                "Boolean",
                "WinUIEx.WindowEx",
                "Microsoft.UI.Xaml.Window",
                "Double",
                "String",
                "WinUIEx.SystemBackdrop",
                "Microsoft.UI.Windowing.AppWindow",
                "WinUIEx.Icon",
                "WinUIEx.WindowState",
                "System.Enum",
                "System.ValueType",
                "Microsoft.UI.Windowing.AppWindowPresenter",
                "Microsoft.UI.Windowing.AppWindowPresenterKind",
                "WinUIEx.MicaSystemBackdrop",
                "Microsoft.UI.Composition.SystemBackdrops.MicaKind",
                "Windows.UI.Color",
                "UploadMiniUi.UploadMainWindow",
                "Microsoft.UI.Xaml.Controls.ProgressBar",
                "Microsoft.UI.Xaml.Controls.Primitives.RangeBase",
                "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings",
                "Microsoft.UI.Xaml.DependencyObject",
                "CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter",
                "CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter",
                "SharedUi.Helpers.Converters.EnumToVisibilityConverter",
                "SharedUi.Helpers.Converters.WhenNotValueConverterBase",
                "SharedUi.Helpers.Converters.RecordingStateToBorderStyleConverter",
                "SharedUi.Helpers.Converters.RecordingStateToProgressBarStyleConverter",
                "SharedUi.Helpers.Converters.DeviceStateToDeviceButtonStyleConverter",
                "Microsoft.UI.Xaml.Controls.MenuBar",
                "Microsoft.UI.Xaml.Controls.Control",
                "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuBarItem>",
                "Microsoft.UI.Xaml.Controls.MenuBarItem",
                "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>",
                "Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase",
                "SharedUi.Controls.FontAwesomeIcon",
                "FontAwesome6.Svg.SvgAwesome",
                "Microsoft.UI.Xaml.Controls.ContentControl",
                "FontAwesome6.EFontAwesomeIcon",
                "Microsoft.UI.Xaml.Media.Brush",
                "FontAwesome6.EFlipOrientation",
                "WinUI3Localizer.Uids",
                "Microsoft.UI.Xaml.Controls.ListViewItem",
                "UploadMiniUi.Views.MainPage",
                "Microsoft.UI.Xaml.Controls.Page",
                "Microsoft.UI.Xaml.Controls.UserControl",
                "UploadMiniUi.ViewModels.MainViewModel",
                "CommunityToolkit.Mvvm.ComponentModel.ObservableObject",
                "Microsoft.UI.Xaml.Controls.TreeViewNode",
                "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>",
                "Int32"
            };
            _typeTable = new global::System.Type[53]  {
                typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources),
                typeof(global::Microsoft.UI.Xaml.ResourceDictionary),
                typeof(global::System.Object),
                typeof(global::System.Boolean),
                typeof(global::WinUIEx.WindowEx),
                typeof(global::Microsoft.UI.Xaml.Window),
                typeof(global::System.Double),
                typeof(global::System.String),
                typeof(global::WinUIEx.SystemBackdrop),
                typeof(global::Microsoft.UI.Windowing.AppWindow),
                typeof(global::WinUIEx.Icon),
                typeof(global::WinUIEx.WindowState),
                typeof(global::System.Enum),
                typeof(global::System.ValueType),
                typeof(global::Microsoft.UI.Windowing.AppWindowPresenter),
                typeof(global::Microsoft.UI.Windowing.AppWindowPresenterKind),
                typeof(global::WinUIEx.MicaSystemBackdrop),
                typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind),
                typeof(global::Windows.UI.Color),
                typeof(global::UploadMiniUi.UploadMainWindow),
                typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar),
                typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase),
                typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings),
                typeof(global::Microsoft.UI.Xaml.DependencyObject),
                typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter),
                typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter),
                typeof(global::SharedUi.Helpers.Converters.EnumToVisibilityConverter),
                typeof(global::SharedUi.Helpers.Converters.WhenNotValueConverterBase),
                typeof(global::SharedUi.Helpers.Converters.RecordingStateToBorderStyleConverter),
                typeof(global::SharedUi.Helpers.Converters.RecordingStateToProgressBarStyleConverter),
                typeof(global::SharedUi.Helpers.Converters.DeviceStateToDeviceButtonStyleConverter),
                typeof(global::Microsoft.UI.Xaml.Controls.MenuBar),
                typeof(global::Microsoft.UI.Xaml.Controls.Control),
                typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.MenuBarItem>),
                typeof(global::Microsoft.UI.Xaml.Controls.MenuBarItem),
                typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>),
                typeof(global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase),
                typeof(global::SharedUi.Controls.FontAwesomeIcon),
                typeof(global::FontAwesome6.Svg.SvgAwesome),
                typeof(global::Microsoft.UI.Xaml.Controls.ContentControl),
                typeof(global::FontAwesome6.EFontAwesomeIcon),
                typeof(global::Microsoft.UI.Xaml.Media.Brush),
                typeof(global::FontAwesome6.EFlipOrientation),
                typeof(global::WinUI3Localizer.Uids),
                typeof(global::Microsoft.UI.Xaml.Controls.ListViewItem),
                typeof(global::UploadMiniUi.Views.MainPage),
                typeof(global::Microsoft.UI.Xaml.Controls.Page),
                typeof(global::Microsoft.UI.Xaml.Controls.UserControl),
                typeof(global::UploadMiniUi.ViewModels.MainViewModel),
                typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject),
                typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode),
                typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>),
                typeof(int)
            };
        }
        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if(global::System.StringComparer.Ordinal.Equals(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }
        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeTable.Length; i++)
            {
                if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }
        // Object activation
        private object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }
        private object Activate_4_WindowEx() { return new global::WinUIEx.WindowEx(); }
        private object Activate_16_MicaSystemBackdrop() { return new global::WinUIEx.MicaSystemBackdrop(); }
        private object Activate_19_UploadMainWindow() { return new global::UploadMiniUi.UploadMainWindow(); }
        private object Activate_20_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }
        private object Activate_24_BoolToVisibilityConverter() { return new global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter(); }
        private object Activate_25_BoolToObjectConverter() { return new global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter(); }
        private object Activate_26_EnumToVisibilityConverter() { return new global::SharedUi.Helpers.Converters.EnumToVisibilityConverter(); }
        private object Activate_28_RecordingStateToBorderStyleConverter() { return new global::SharedUi.Helpers.Converters.RecordingStateToBorderStyleConverter(); }
        private object Activate_29_RecordingStateToProgressBarStyleConverter() { return new global::SharedUi.Helpers.Converters.RecordingStateToProgressBarStyleConverter(); }
        private object Activate_30_DeviceStateToDeviceButtonStyleConverter() { return new global::SharedUi.Helpers.Converters.DeviceStateToDeviceButtonStyleConverter(); }
        private object Activate_31_MenuBar() { return new global::Microsoft.UI.Xaml.Controls.MenuBar(); }
        private object Activate_34_MenuBarItem() { return new global::Microsoft.UI.Xaml.Controls.MenuBarItem(); }
        private object Activate_37_FontAwesomeIcon() { return new global::SharedUi.Controls.FontAwesomeIcon(); }
        private object Activate_38_SvgAwesome() { return new global::FontAwesome6.Svg.SvgAwesome(); }
        private object Activate_45_MainPage() { return new global::UploadMiniUi.Views.MainPage(); }
        private object Activate_50_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }
        // Static Initializers
        private void StaticInitializer_0_XamlControlsResources() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources).TypeHandle); }
        private void StaticInitializer_4_WindowEx() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.WindowEx).TypeHandle); }
        private void StaticInitializer_8_SystemBackdrop() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.SystemBackdrop).TypeHandle); }
        private void StaticInitializer_9_AppWindow() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindow).TypeHandle); }
        private void StaticInitializer_10_Icon() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.Icon).TypeHandle); }
        private void StaticInitializer_11_WindowState() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.WindowState).TypeHandle); }
        private void StaticInitializer_12_Enum() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle); }
        private void StaticInitializer_13_ValueType() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle); }
        private void StaticInitializer_14_AppWindowPresenter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindowPresenter).TypeHandle); }
        private void StaticInitializer_15_AppWindowPresenterKind() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Windowing.AppWindowPresenterKind).TypeHandle); }
        private void StaticInitializer_16_MicaSystemBackdrop() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUIEx.MicaSystemBackdrop).TypeHandle); }
        private void StaticInitializer_17_MicaKind() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Composition.SystemBackdrops.MicaKind).TypeHandle); }
        private void StaticInitializer_18_Color() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Windows.UI.Color).TypeHandle); }
        private void StaticInitializer_19_UploadMainWindow() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::UploadMiniUi.UploadMainWindow).TypeHandle); }
        private void StaticInitializer_20_ProgressBar() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar).TypeHandle); }
        private void StaticInitializer_22_ProgressBarTemplateSettings() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings).TypeHandle); }
        private void StaticInitializer_24_BoolToVisibilityConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToVisibilityConverter).TypeHandle); }
        private void StaticInitializer_25_BoolToObjectConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::CommunityToolkit.WinUI.UI.Converters.BoolToObjectConverter).TypeHandle); }
        private void StaticInitializer_26_EnumToVisibilityConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.EnumToVisibilityConverter).TypeHandle); }
        private void StaticInitializer_27_WhenNotValueConverterBase() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.WhenNotValueConverterBase).TypeHandle); }
        private void StaticInitializer_28_RecordingStateToBorderStyleConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.RecordingStateToBorderStyleConverter).TypeHandle); }
        private void StaticInitializer_29_RecordingStateToProgressBarStyleConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.RecordingStateToProgressBarStyleConverter).TypeHandle); }
        private void StaticInitializer_30_DeviceStateToDeviceButtonStyleConverter() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Helpers.Converters.DeviceStateToDeviceButtonStyleConverter).TypeHandle); }
        private void StaticInitializer_31_MenuBar() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.MenuBar).TypeHandle); }
        private void StaticInitializer_33_IList() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.MenuBarItem>).TypeHandle); }
        private void StaticInitializer_34_MenuBarItem() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.MenuBarItem).TypeHandle); }
        private void StaticInitializer_35_IList() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>).TypeHandle); }
        private void StaticInitializer_37_FontAwesomeIcon() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::SharedUi.Controls.FontAwesomeIcon).TypeHandle); }
        private void StaticInitializer_38_SvgAwesome() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FontAwesome6.Svg.SvgAwesome).TypeHandle); }
        private void StaticInitializer_40_EFontAwesomeIcon() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FontAwesome6.EFontAwesomeIcon).TypeHandle); }
        private void StaticInitializer_42_EFlipOrientation() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::FontAwesome6.EFlipOrientation).TypeHandle); }
        private void StaticInitializer_43_Uids() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::WinUI3Localizer.Uids).TypeHandle); }
        private void StaticInitializer_45_MainPage() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::UploadMiniUi.Views.MainPage).TypeHandle); }
        private void StaticInitializer_48_MainViewModel() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::UploadMiniUi.ViewModels.MainViewModel).TypeHandle); }
        private void StaticInitializer_49_ObservableObject() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject).TypeHandle); }
        private void StaticInitializer_50_TreeViewNode() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode).TypeHandle); }
        private void StaticInitializer_51_IList() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>).TypeHandle); }
        // Add Item
        private void MapAdd_0_XamlControlsResources(object instance, object key, object item)
        {
            global::System.Collections.Generic.IDictionary<object, object> collection = (global::System.Collections.Generic.IDictionary<object, object>)instance;
            var key1 = (object)key;
            var item1 = (object)item;
            collection.Add(key1, item1);
        }
        private void VectorAdd_33_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuBarItem> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuBarItem>)instance;
            var item1 = (global::Microsoft.UI.Xaml.Controls.MenuBarItem)item;
            collection.Add(item1);
        }
        private void VectorAdd_35_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase>)instance;
            var item1 = (global::Microsoft.UI.Xaml.Controls.MenuFlyoutItemBase)item;
            collection.Add(item1);
        }
        private void VectorAdd_51_IList(object instance, object item)
        {
            global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode> collection = (global::System.Collections.Generic.ICollection<global::Microsoft.UI.Xaml.Controls.TreeViewNode>)instance;
            var item1 = (global::Microsoft.UI.Xaml.Controls.TreeViewNode)item;
            collection.Add(item1);
        }
    }
}
