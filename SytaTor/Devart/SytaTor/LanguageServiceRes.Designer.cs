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
    internal class LanguageServiceRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal LanguageServiceRes()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Devart.SytaTor.LanguageServiceRes", typeof(LanguageServiceRes).Assembly);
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

        internal static string ChooseItemsPage_btnAdd_Text => ResourceManager.GetString("ChooseItemsPage_btnAdd_Text", resourceCulture);

        internal static string ChooseItemsPage_btnRemove_Text => ResourceManager.GetString("ChooseItemsPage_btnRemove_Text", resourceCulture);

        internal static string ChooseItemsPage_chkKeepOpen_Text => ResourceManager.GetString("ChooseItemsPage_chkKeepOpen_Text", resourceCulture);

        internal static string ChooseItemsPage_chkSubFolders_Text => ResourceManager.GetString("ChooseItemsPage_chkSubFolders_Text", resourceCulture);

        internal static string ChooseItemsPage_lbFileMask_Text => ResourceManager.GetString("ChooseItemsPage_lbFileMask_Text", resourceCulture);
        
        internal static string ChooseSourcePage_lbDirectoryModeDescription_Text => ResourceManager.GetString("ChooseSourcePage_lbDirectoryModeDescription_Text", resourceCulture);

        internal static string ChooseSourcePage_lbFileModeDescription_Text => ResourceManager.GetString("ChooseSourcePage_lbFileModeDescription_Text", resourceCulture);

        internal static string ChooseSourcePage_rbDirectories_Text => ResourceManager.GetString("ChooseSourcePage_rbDirectories_Text", resourceCulture);

        internal static string ChooseSourcePage_rbFiles_Text => ResourceManager.GetString("ChooseSourcePage_rbFiles_Text", resourceCulture);

        internal static string EditProfileDialog_btCancel_Text => ResourceManager.GetString("EditProfileDialog_btCancel_Text", resourceCulture);

        internal static string EditProfileDialog_btExpand_ToolTip => ResourceManager.GetString("EditProfileDialog_btExpand_ToolTip", resourceCulture);

        internal static string EditProfileDialog_btFormat_Text => ResourceManager.GetString("EditProfileDialog_btFormat_Text", resourceCulture);

        internal static string EditProfileDialog_btFormat_ToolTip => ResourceManager.GetString("EditProfileDialog_btFormat_ToolTip", resourceCulture);

        internal static string EditProfileDialog_btHelp_Text => ResourceManager.GetString("EditProfileDialog_btHelp_Text", resourceCulture);

        internal static string EditProfileDialog_btOk_Text => ResourceManager.GetString("EditProfileDialog_btOk_Text", resourceCulture);

        internal static string EditProfileDialog_btShowSample_Text => ResourceManager.GetString("EditProfileDialog_btShowSample_Text", resourceCulture);

        internal static string EditProfileDialog_btShowSample_ToolTip => ResourceManager.GetString("EditProfileDialog_btShowSample_ToolTip", resourceCulture);

        internal static string EditProfileDialog_btViewWhiteSpaces_ToolTip => ResourceManager.GetString("EditProfileDialog_btViewWhiteSpaces_ToolTip", resourceCulture);
        
        internal static string FormattingAlertWindow_btnNo_Text => ResourceManager.GetString("FormattingAlertWindow_btnNo_Text", resourceCulture);

        internal static string FormattingAlertWindow_btnYes_Text => ResourceManager.GetString("FormattingAlertWindow_btnYes_Text", resourceCulture);

        internal static string FormattingAlertWindow_chkKeepOpen_Text => ResourceManager.GetString("FormattingAlertWindow_chkKeepOpen_Text", resourceCulture);

        internal static string FormattingAlertWindow_chkShowMessage_Text => ResourceManager.GetString("FormattingAlertWindow_chkShowMessage_Text", resourceCulture);

        internal static string FormattingAlertWindow_lbText1_Text => ResourceManager.GetString("FormattingAlertWindow_lbText1_Text", resourceCulture);

        internal static string FormattingAlertWindow_lbText2_Text => ResourceManager.GetString("FormattingAlertWindow_lbText2_Text", resourceCulture);

        internal static string FormattingAlertWindow_lbText3_Text => ResourceManager.GetString("FormattingAlertWindow_lbText3_Text", resourceCulture);

        internal static string FormattingAlertWindow_this_Text => ResourceManager.GetString("FormattingAlertWindow_this_Text", resourceCulture);
        
        internal static string FormattingProgressDialog_btMinimize_Text => ResourceManager.GetString("FormattingProgressDialog_btMinimize_Text", resourceCulture);

        internal static string FormattingProgressDialog_btnCancel_Text => ResourceManager.GetString("FormattingProgressDialog_btnCancel_Text", resourceCulture);
        
        internal static string FormattingProgressDialog_lbTitle_Text => ResourceManager.GetString("FormattingProgressDialog_lbTitle_Text", resourceCulture);
        
        internal static string FormattingSyntaxAlertWindow_btOk_Text => ResourceManager.GetString("FormattingSyntaxAlertWindow_btOk_Text", resourceCulture);

        internal static string FormattingSyntaxAlertWindow_chBox_Text => ResourceManager.GetString("FormattingSyntaxAlertWindow_chBox_Text", resourceCulture);

        internal static string FormattingSyntaxAlertWindow_lbMessage_Text => ResourceManager.GetString("FormattingSyntaxAlertWindow_lbMessage_Text", resourceCulture);
        
        internal static string NewFormattingProfileDialog_btCancel_Text => ResourceManager.GetString("NewFormattingProfileDialog_btCancel_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_btOk_Text => ResourceManager.GetString("NewFormattingProfileDialog_btOk_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_chbActivate_Text => ResourceManager.GetString("NewFormattingProfileDialog_chbActivate_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_lbCopySettings_Text => ResourceManager.GetString("NewFormattingProfileDialog_lbCopySettings_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_lbPath_Text => ResourceManager.GetString("NewFormattingProfileDialog_lbPath_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_lbProfileName_Text => ResourceManager.GetString("NewFormattingProfileDialog_lbProfileName_Text", resourceCulture);

        internal static string NewFormattingProfileDialog_this_Text => ResourceManager.GetString("NewFormattingProfileDialog_this_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_chkAutoFormatSingleWord_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_chkAutoFormatSingleWord_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_chkFormatOnDelimiter_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_chkFormatOnDelimiter_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_chkFormatOnPaste_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_chkFormatOnPaste_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_chkOutputErrors_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_chkOutputErrors_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_chkSignalizeErrors_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_chkSignalizeErrors_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_lbAvailablePrefixes_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_lbAvailablePrefixes_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_lbDictionaryFile_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_lbDictionaryFile_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_lbRightMargin_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_lbRightMargin_Text", resourceCulture);

        internal static string TextEditorFormattingGeneralOptionsPage_ohGeneralSettings_Text => ResourceManager.GetString("TextEditorFormattingGeneralOptionsPage_ohGeneralSettings_Text", resourceCulture);
        
        internal static string TextEditorFormattingProfileOptionPage_btActivate_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_btActivate_Text", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_btEditOptions_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_btEditOptions_Text", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_btNewProfile_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_btNewProfile_Text", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_btShowInFolder_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_btShowInFolder_Text", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_colFilePath_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_colFilePath_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_colName_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_colName_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_lbWarning_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_lbWarning_Text", resourceCulture);
        
        internal static string TextEditorFormattingProfileOptionPage_miActivate_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miActivate_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miCopyFilePath_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miCopyFilePath_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miDelete_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miDelete_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miEditOptions_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miEditOptions_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miRename_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miRename_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miResetToDefaults_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miResetToDefaults_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_miShowInFolder_Caption => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_miShowInFolder_Caption", resourceCulture);

        internal static string TextEditorFormattingProfileOptionPage_ohProfiles_Text => ResourceManager.GetString("TextEditorFormattingProfileOptionPage_ohProfiles_Text", resourceCulture);
    }
}
#pragma warning restore 1591
