namespace AlnoRio.Properties {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AlnoRio.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap ArchiveButtonImage {
            get {
                object obj = ResourceManager.GetObject("ArchiveButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap ClipboardButtonImage {
            get {
                object obj = ResourceManager.GetObject("ClipboardButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FileButtonImage {
            get {
                object obj = ResourceManager.GetObject("FileButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FilesButtonImage {
            get {
                object obj = ResourceManager.GetObject("FilesButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap FolderButtonImage {
            get {
                object obj = ResourceManager.GetObject("FolderButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   (文字列) に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Help_Regex {
            get {
                return ResourceManager.GetString("Help_Regex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (文字列) に類似した、ローカライズされた文字列を検索します。
        /// </summary>
        internal static string Help_Target {
            get {
                return ResourceManager.GetString("Help_Target", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap HelpButtonImage {
            get {
                object obj = ResourceManager.GetObject("HelpButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Icon AlnoRioIconV4_Form {
            get {
                object obj = ResourceManager.GetObject("AlnoRioIconV4_Form", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap MultiButtonImage {
            get {
                object obj = ResourceManager.GetObject("MultiButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap OpenButtonImage {
            get {
                object obj = ResourceManager.GetObject("OpenButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PreviewButtonImage {
            get {
                object obj = ResourceManager.GetObject("PreviewButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        internal static global::System.Drawing.Bitmap PrintButtonImage {
            get {
                object obj = ResourceManager.GetObject("PrintButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Readme {
            get {
                return ResourceManager.GetString("Readme", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap SaveFileButtonImage {
            get {
                object obj = ResourceManager.GetObject("SaveFileButtonImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
