namespace YourAssistant4Outlook.Properties {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap archive {
            get {
                object obj = ResourceManager.GetObject("archive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap back {
            get {
                object obj = ResourceManager.GetObject("back", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap config {
            get {
                object obj = ResourceManager.GetObject("config", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap customers {
            get {
                object obj = ResourceManager.GetObject("customers", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string EA_STATS_LINE_0 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_0", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_1 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_1", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_10 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_10", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_11 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_11", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_12 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_12", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_13 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_13", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_14 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_14", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_15 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_15", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_2 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_2", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_3 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_3", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_4 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_4", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_5 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_5", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_6 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_6", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_7 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_7", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_8 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_8", resourceCulture);
            }
        }
        
        internal static string EA_STATS_LINE_9 {
            get {
                return ResourceManager.GetString("EA_STATS_LINE_9", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap forward {
            get {
                object obj = ResourceManager.GetObject("forward", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string LANG_0 {
            get {
                return ResourceManager.GetString("LANG_0", resourceCulture);
            }
        }
        
        internal static string LANG_1 {
            get {
                return ResourceManager.GetString("LANG_1", resourceCulture);
            }
        }
        
        internal static string LANG_2 {
            get {
                return ResourceManager.GetString("LANG_2", resourceCulture);
            }
        }
        
        internal static string LANG_3 {
            get {
                return ResourceManager.GetString("LANG_3", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap mail {
            get {
                object obj = ResourceManager.GetObject("mail", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap plus {
            get {
                object obj = ResourceManager.GetObject("plus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap publish {
            get {
                object obj = ResourceManager.GetObject("publish", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap search {
            get {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap sort_folder {
            get {
                object obj = ResourceManager.GetObject("sort_folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TEXT_1 {
            get {
                return ResourceManager.GetString("TEXT_1", resourceCulture);
            }
        }
        
        internal static string TEXT_10 {
            get {
                return ResourceManager.GetString("TEXT_10", resourceCulture);
            }
        }
        
        internal static string TEXT_100 {
            get {
                return ResourceManager.GetString("TEXT_100", resourceCulture);
            }
        }
        
        internal static string TEXT_101 {
            get {
                return ResourceManager.GetString("TEXT_101", resourceCulture);
            }
        }
        
        internal static string TEXT_102 {
            get {
                return ResourceManager.GetString("TEXT_102", resourceCulture);
            }
        }
        
        internal static string TEXT_103 {
            get {
                return ResourceManager.GetString("TEXT_103", resourceCulture);
            }
        }
        
        internal static string TEXT_104 {
            get {
                return ResourceManager.GetString("TEXT_104", resourceCulture);
            }
        }
        
        internal static string TEXT_105 {
            get {
                return ResourceManager.GetString("TEXT_105", resourceCulture);
            }
        }
        
        internal static string TEXT_106 {
            get {
                return ResourceManager.GetString("TEXT_106", resourceCulture);
            }
        }
        
        internal static string TEXT_107 {
            get {
                return ResourceManager.GetString("TEXT_107", resourceCulture);
            }
        }
        
        internal static string TEXT_108 {
            get {
                return ResourceManager.GetString("TEXT_108", resourceCulture);
            }
        }
        
        internal static string TEXT_109 {
            get {
                return ResourceManager.GetString("TEXT_109", resourceCulture);
            }
        }
        
        internal static string TEXT_11 {
            get {
                return ResourceManager.GetString("TEXT_11", resourceCulture);
            }
        }
        
        internal static string TEXT_110 {
            get {
                return ResourceManager.GetString("TEXT_110", resourceCulture);
            }
        }
        
        internal static string TEXT_111 {
            get {
                return ResourceManager.GetString("TEXT_111", resourceCulture);
            }
        }
        
        internal static string TEXT_112 {
            get {
                return ResourceManager.GetString("TEXT_112", resourceCulture);
            }
        }
        
        internal static string TEXT_113 {
            get {
                return ResourceManager.GetString("TEXT_113", resourceCulture);
            }
        }
        
        internal static string TEXT_114 {
            get {
                return ResourceManager.GetString("TEXT_114", resourceCulture);
            }
        }
        
        internal static string TEXT_115 {
            get {
                return ResourceManager.GetString("TEXT_115", resourceCulture);
            }
        }
        
        internal static string TEXT_116 {
            get {
                return ResourceManager.GetString("TEXT_116", resourceCulture);
            }
        }
        
        internal static string TEXT_117 {
            get {
                return ResourceManager.GetString("TEXT_117", resourceCulture);
            }
        }
        
        internal static string TEXT_118 {
            get {
                return ResourceManager.GetString("TEXT_118", resourceCulture);
            }
        }
        
        internal static string TEXT_119 {
            get {
                return ResourceManager.GetString("TEXT_119", resourceCulture);
            }
        }
        
        internal static string TEXT_12 {
            get {
                return ResourceManager.GetString("TEXT_12", resourceCulture);
            }
        }
        
        internal static string TEXT_120 {
            get {
                return ResourceManager.GetString("TEXT_120", resourceCulture);
            }
        }
        
        internal static string TEXT_121 {
            get {
                return ResourceManager.GetString("TEXT_121", resourceCulture);
            }
        }
        
        internal static string TEXT_122 {
            get {
                return ResourceManager.GetString("TEXT_122", resourceCulture);
            }
        }
        
        internal static string TEXT_123 {
            get {
                return ResourceManager.GetString("TEXT_123", resourceCulture);
            }
        }
        
        internal static string TEXT_124 {
            get {
                return ResourceManager.GetString("TEXT_124", resourceCulture);
            }
        }
        
        internal static string TEXT_125 {
            get {
                return ResourceManager.GetString("TEXT_125", resourceCulture);
            }
        }
        
        internal static string TEXT_13 {
            get {
                return ResourceManager.GetString("TEXT_13", resourceCulture);
            }
        }
        
        internal static string TEXT_14 {
            get {
                return ResourceManager.GetString("TEXT_14", resourceCulture);
            }
        }
        
        internal static string TEXT_15 {
            get {
                return ResourceManager.GetString("TEXT_15", resourceCulture);
            }
        }
        
        internal static string TEXT_16 {
            get {
                return ResourceManager.GetString("TEXT_16", resourceCulture);
            }
        }
        
        internal static string TEXT_17 {
            get {
                return ResourceManager.GetString("TEXT_17", resourceCulture);
            }
        }
        
        internal static string TEXT_18 {
            get {
                return ResourceManager.GetString("TEXT_18", resourceCulture);
            }
        }
        
        internal static string TEXT_19 {
            get {
                return ResourceManager.GetString("TEXT_19", resourceCulture);
            }
        }
        
        internal static string TEXT_2 {
            get {
                return ResourceManager.GetString("TEXT_2", resourceCulture);
            }
        }
        
        internal static string TEXT_20 {
            get {
                return ResourceManager.GetString("TEXT_20", resourceCulture);
            }
        }
        
        internal static string TEXT_21 {
            get {
                return ResourceManager.GetString("TEXT_21", resourceCulture);
            }
        }
        
        internal static string TEXT_22 {
            get {
                return ResourceManager.GetString("TEXT_22", resourceCulture);
            }
        }
        
        internal static string TEXT_23 {
            get {
                return ResourceManager.GetString("TEXT_23", resourceCulture);
            }
        }
        
        internal static string TEXT_24 {
            get {
                return ResourceManager.GetString("TEXT_24", resourceCulture);
            }
        }
        
        internal static string TEXT_25 {
            get {
                return ResourceManager.GetString("TEXT_25", resourceCulture);
            }
        }
        
        internal static string TEXT_26 {
            get {
                return ResourceManager.GetString("TEXT_26", resourceCulture);
            }
        }
        
        internal static string TEXT_27 {
            get {
                return ResourceManager.GetString("TEXT_27", resourceCulture);
            }
        }
        
        internal static string TEXT_28 {
            get {
                return ResourceManager.GetString("TEXT_28", resourceCulture);
            }
        }
        
        internal static string TEXT_29 {
            get {
                return ResourceManager.GetString("TEXT_29", resourceCulture);
            }
        }
        
        internal static string TEXT_3 {
            get {
                return ResourceManager.GetString("TEXT_3", resourceCulture);
            }
        }
        
        internal static string TEXT_30 {
            get {
                return ResourceManager.GetString("TEXT_30", resourceCulture);
            }
        }
        
        internal static string TEXT_31 {
            get {
                return ResourceManager.GetString("TEXT_31", resourceCulture);
            }
        }
        
        internal static string TEXT_32 {
            get {
                return ResourceManager.GetString("TEXT_32", resourceCulture);
            }
        }
        
        internal static string TEXT_33 {
            get {
                return ResourceManager.GetString("TEXT_33", resourceCulture);
            }
        }
        
        internal static string TEXT_34 {
            get {
                return ResourceManager.GetString("TEXT_34", resourceCulture);
            }
        }
        
        internal static string TEXT_35 {
            get {
                return ResourceManager.GetString("TEXT_35", resourceCulture);
            }
        }
        
        internal static string TEXT_36 {
            get {
                return ResourceManager.GetString("TEXT_36", resourceCulture);
            }
        }
        
        internal static string TEXT_37 {
            get {
                return ResourceManager.GetString("TEXT_37", resourceCulture);
            }
        }
        
        internal static string TEXT_38 {
            get {
                return ResourceManager.GetString("TEXT_38", resourceCulture);
            }
        }
        
        internal static string TEXT_39 {
            get {
                return ResourceManager.GetString("TEXT_39", resourceCulture);
            }
        }
        
        internal static string TEXT_4 {
            get {
                return ResourceManager.GetString("TEXT_4", resourceCulture);
            }
        }
        
        internal static string TEXT_40 {
            get {
                return ResourceManager.GetString("TEXT_40", resourceCulture);
            }
        }
        
        internal static string TEXT_41 {
            get {
                return ResourceManager.GetString("TEXT_41", resourceCulture);
            }
        }
        
        internal static string TEXT_42 {
            get {
                return ResourceManager.GetString("TEXT_42", resourceCulture);
            }
        }
        
        internal static string TEXT_43 {
            get {
                return ResourceManager.GetString("TEXT_43", resourceCulture);
            }
        }
        
        internal static string TEXT_44 {
            get {
                return ResourceManager.GetString("TEXT_44", resourceCulture);
            }
        }
        
        internal static string TEXT_45 {
            get {
                return ResourceManager.GetString("TEXT_45", resourceCulture);
            }
        }
        
        internal static string TEXT_46 {
            get {
                return ResourceManager.GetString("TEXT_46", resourceCulture);
            }
        }
        
        internal static string TEXT_47 {
            get {
                return ResourceManager.GetString("TEXT_47", resourceCulture);
            }
        }
        
        internal static string TEXT_48 {
            get {
                return ResourceManager.GetString("TEXT_48", resourceCulture);
            }
        }
        
        internal static string TEXT_49 {
            get {
                return ResourceManager.GetString("TEXT_49", resourceCulture);
            }
        }
        
        internal static string TEXT_5 {
            get {
                return ResourceManager.GetString("TEXT_5", resourceCulture);
            }
        }
        
        internal static string TEXT_50 {
            get {
                return ResourceManager.GetString("TEXT_50", resourceCulture);
            }
        }
        
        internal static string TEXT_51 {
            get {
                return ResourceManager.GetString("TEXT_51", resourceCulture);
            }
        }
        
        internal static string TEXT_52 {
            get {
                return ResourceManager.GetString("TEXT_52", resourceCulture);
            }
        }
        
        internal static string TEXT_53 {
            get {
                return ResourceManager.GetString("TEXT_53", resourceCulture);
            }
        }
        
        internal static string TEXT_54 {
            get {
                return ResourceManager.GetString("TEXT_54", resourceCulture);
            }
        }
        
        internal static string TEXT_55 {
            get {
                return ResourceManager.GetString("TEXT_55", resourceCulture);
            }
        }
        
        internal static string TEXT_56 {
            get {
                return ResourceManager.GetString("TEXT_56", resourceCulture);
            }
        }
        
        internal static string TEXT_57 {
            get {
                return ResourceManager.GetString("TEXT_57", resourceCulture);
            }
        }
        
        internal static string TEXT_58 {
            get {
                return ResourceManager.GetString("TEXT_58", resourceCulture);
            }
        }
        
        internal static string TEXT_59 {
            get {
                return ResourceManager.GetString("TEXT_59", resourceCulture);
            }
        }
        
        internal static string TEXT_6 {
            get {
                return ResourceManager.GetString("TEXT_6", resourceCulture);
            }
        }
        
        internal static string TEXT_60 {
            get {
                return ResourceManager.GetString("TEXT_60", resourceCulture);
            }
        }
        
        internal static string TEXT_61 {
            get {
                return ResourceManager.GetString("TEXT_61", resourceCulture);
            }
        }
        
        internal static string TEXT_62 {
            get {
                return ResourceManager.GetString("TEXT_62", resourceCulture);
            }
        }
        
        internal static string TEXT_63 {
            get {
                return ResourceManager.GetString("TEXT_63", resourceCulture);
            }
        }
        
        internal static string TEXT_64 {
            get {
                return ResourceManager.GetString("TEXT_64", resourceCulture);
            }
        }
        
        internal static string TEXT_65 {
            get {
                return ResourceManager.GetString("TEXT_65", resourceCulture);
            }
        }
        
        internal static string TEXT_66 {
            get {
                return ResourceManager.GetString("TEXT_66", resourceCulture);
            }
        }
        
        internal static string TEXT_67 {
            get {
                return ResourceManager.GetString("TEXT_67", resourceCulture);
            }
        }
        
        internal static string TEXT_68 {
            get {
                return ResourceManager.GetString("TEXT_68", resourceCulture);
            }
        }
        
        internal static string TEXT_69 {
            get {
                return ResourceManager.GetString("TEXT_69", resourceCulture);
            }
        }
        
        internal static string TEXT_7 {
            get {
                return ResourceManager.GetString("TEXT_7", resourceCulture);
            }
        }
        
        internal static string TEXT_70 {
            get {
                return ResourceManager.GetString("TEXT_70", resourceCulture);
            }
        }
        
        internal static string TEXT_71 {
            get {
                return ResourceManager.GetString("TEXT_71", resourceCulture);
            }
        }
        
        internal static string TEXT_72 {
            get {
                return ResourceManager.GetString("TEXT_72", resourceCulture);
            }
        }
        
        internal static string TEXT_73 {
            get {
                return ResourceManager.GetString("TEXT_73", resourceCulture);
            }
        }
        
        internal static string TEXT_74 {
            get {
                return ResourceManager.GetString("TEXT_74", resourceCulture);
            }
        }
        
        internal static string TEXT_75 {
            get {
                return ResourceManager.GetString("TEXT_75", resourceCulture);
            }
        }
        
        internal static string TEXT_76 {
            get {
                return ResourceManager.GetString("TEXT_76", resourceCulture);
            }
        }
        
        internal static string TEXT_77 {
            get {
                return ResourceManager.GetString("TEXT_77", resourceCulture);
            }
        }
        
        internal static string TEXT_78 {
            get {
                return ResourceManager.GetString("TEXT_78", resourceCulture);
            }
        }
        
        internal static string TEXT_79 {
            get {
                return ResourceManager.GetString("TEXT_79", resourceCulture);
            }
        }
        
        internal static string TEXT_8 {
            get {
                return ResourceManager.GetString("TEXT_8", resourceCulture);
            }
        }
        
        internal static string TEXT_80 {
            get {
                return ResourceManager.GetString("TEXT_80", resourceCulture);
            }
        }
        
        internal static string TEXT_81 {
            get {
                return ResourceManager.GetString("TEXT_81", resourceCulture);
            }
        }
        
        internal static string TEXT_82 {
            get {
                return ResourceManager.GetString("TEXT_82", resourceCulture);
            }
        }
        
        internal static string TEXT_83 {
            get {
                return ResourceManager.GetString("TEXT_83", resourceCulture);
            }
        }
        
        internal static string TEXT_84 {
            get {
                return ResourceManager.GetString("TEXT_84", resourceCulture);
            }
        }
        
        internal static string TEXT_85 {
            get {
                return ResourceManager.GetString("TEXT_85", resourceCulture);
            }
        }
        
        internal static string TEXT_86 {
            get {
                return ResourceManager.GetString("TEXT_86", resourceCulture);
            }
        }
        
        internal static string TEXT_87 {
            get {
                return ResourceManager.GetString("TEXT_87", resourceCulture);
            }
        }
        
        internal static string TEXT_88 {
            get {
                return ResourceManager.GetString("TEXT_88", resourceCulture);
            }
        }
        
        internal static string TEXT_89 {
            get {
                return ResourceManager.GetString("TEXT_89", resourceCulture);
            }
        }
        
        internal static string TEXT_9 {
            get {
                return ResourceManager.GetString("TEXT_9", resourceCulture);
            }
        }
        
        internal static string TEXT_90 {
            get {
                return ResourceManager.GetString("TEXT_90", resourceCulture);
            }
        }
        
        internal static string TEXT_91 {
            get {
                return ResourceManager.GetString("TEXT_91", resourceCulture);
            }
        }
        
        internal static string TEXT_92 {
            get {
                return ResourceManager.GetString("TEXT_92", resourceCulture);
            }
        }
        
        internal static string TEXT_93 {
            get {
                return ResourceManager.GetString("TEXT_93", resourceCulture);
            }
        }
        
        internal static string TEXT_94 {
            get {
                return ResourceManager.GetString("TEXT_94", resourceCulture);
            }
        }
        
        internal static string TEXT_95 {
            get {
                return ResourceManager.GetString("TEXT_95", resourceCulture);
            }
        }
        
        internal static string TEXT_96 {
            get {
                return ResourceManager.GetString("TEXT_96", resourceCulture);
            }
        }
        
        internal static string TEXT_97 {
            get {
                return ResourceManager.GetString("TEXT_97", resourceCulture);
            }
        }
        
        internal static string TEXT_98 {
            get {
                return ResourceManager.GetString("TEXT_98", resourceCulture);
            }
        }
        
        internal static string TEXT_99 {
            get {
                return ResourceManager.GetString("TEXT_99", resourceCulture);
            }
        }
    }
}
