#pragma warning disable 1591

namespace Devart.SytaTor {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class StudioRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal StudioRes()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Devart.SytaTor.StudioRes", typeof(StudioRes).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AppEnvGeneralOptions_chkMainFormSkin_Text => ResourceManager.GetString("AppEnvGeneralOptions_chkMainFormSkin_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_chkShowSplash_Text => ResourceManager.GetString("AppEnvGeneralOptions_chkShowSplash_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_chkShowStatusBar_Text => ResourceManager.GetString("AppEnvGeneralOptions_chkShowStatusBar_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_chkUseVs12Images_Text => ResourceManager.GetString("AppEnvGeneralOptions_chkUseVs12Images_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbDisplayRecent_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbDisplayRecent_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbDisplayWindows_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbDisplayWindows_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbEnvironmetSettingsLine_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbEnvironmetSettingsLine_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbMenuItems_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbMenuItems_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbRecentlyUsed_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbRecentlyUsed_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbSettings_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbSettings_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbSettingsPan_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbSettingsPan_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbSkin_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbSkin_Text", resourceCulture);

        internal static string AppEnvGeneralOptions_lbStart_Text => ResourceManager.GetString("AppEnvGeneralOptions_lbStart_Text", resourceCulture);

        internal static string StartPageControl_documentationContent_Text => ResourceManager.GetString("StartPageControl_documentationContent_Text", resourceCulture);

        internal static string StartPageControl_filesContent_Text => ResourceManager.GetString("StartPageControl_filesContent_Text", resourceCulture);

        internal static string StartPageControl_projectsContent_Text => ResourceManager.GetString("StartPageControl_projectsContent_Text", resourceCulture);

        internal static string StartPageControl_queriesContent_Text => ResourceManager.GetString("StartPageControl_queriesContent_Text", resourceCulture);

        internal static string StartPageControl_resourcesContent_Text => ResourceManager.GetString("StartPageControl_resourcesContent_Text", resourceCulture);

        internal static string StartPageControl_workspaceContent_Text => ResourceManager.GetString("StartPageControl_workspaceContent_Text", resourceCulture);

        internal static string StudioConnectionEditorForm_btCancel_Text => ResourceManager.GetString("StudioConnectionEditorForm_btCancel_Text", resourceCulture);

        internal static string StudioConnectionEditorForm_btHelp_Text => ResourceManager.GetString("StudioConnectionEditorForm_btHelp_Text", resourceCulture);

        internal static string StudioConnectionEditorForm_btOK_Text => ResourceManager.GetString("StudioConnectionEditorForm_btOK_Text", resourceCulture);

        internal static string StudioConnectionEditorForm_btTestConnection_Text => ResourceManager.GetString("StudioConnectionEditorForm_btTestConnection_Text", resourceCulture);

        internal static string StudioConnectionEditorForm_this_Text => ResourceManager.GetString("StudioConnectionEditorForm_this_Text", resourceCulture);
        
        internal static string WorkspaceControl_lbStart_Text => ResourceManager.GetString("WorkspaceControl_lbStart_Text", resourceCulture);
    }
}
#pragma warning restore 1591
