/*
 * Prepares the Channel page's state when the component initializes. It first fills the fixed
 * option lists its selectors draw on. Each item pairs a display Name with an Id, and in the tone
 * list also a string Value. It then reads the channel list, settings and para data from the shared
 * hashTable in RDTP_RRCP_ReadAndWrite, and sets IsNeedEdit for one SaleArea value. Settings must
 * be loaded before CTCSS_DCSList is built, because that list's last twelve entries are formatted
 * from Settings.
 */
namespace ZentaRo.Pages.C3
{
    public partial class Channel : Mxl.Web.Global.ProComponentBase
    {
        /// <summary>
        /// Does all of its work synchronously. It assigns every option list, binds List_Model and
        /// Settings to what the hashTable holds, and sets the edit flag when it applies. Only then
        /// does it hand back the base task. Nothing is awaited, so the page's fields are populated
        /// before any work the base initialization does. The option lists are rebuilt whenever this
        /// method runs, so their Names reflect the state at that moment.
        /// </summary>
        protected override System.Threading.Tasks.Task OnInitializedAsync()
        {
            // The Ids here are 1 and 3, not 0 and 1, so an entry's Id is not its position. For
            // example, BandWidthList[1] has Id 3. Any lookup or binding must match on Id, and a
            // stored Id of 2 would match neither entry. These two Names are literal strings and
            // are not passed through T, unlike most other lists here.
            BandWidthList = new() { new() { Name = "12.5KHz", Id = 1 }, new() { Name = "25KHz", Id = 3 } };
            // Like the bandwidth list, the Ids skip a value: 0 and 2, so ChannelPowerList[1].Id is
            // 2. Selection must compare Ids rather than use indexes. A stored value of 1 or 3
            // finds no matching item in this list.
            ChannelPowerList = new() { new() { Name = T("Low"), Id = 0 }, new() { Name = T("High"), Id = 2 } };
            // The three Ids run 0 to 2 in order, so here each Id equals the entry's index. The
            // Names come from T with keys that differ only by suffix, so renaming a key changes
            // what is shown but not the Id.
            TailEliminationList = new()
            {
                new(){Name = T("TailElimination_180"), Id = 0},
                new(){Name = T("TailElimination_120"), Id = 1},
                new(){Name = T("TailElimination_None"), Id = 2}
            };
            // Starts with the single Id 0 entry, which gets a T-based Name. The loop below appends
            // the numbered entries after it, so Id 0 always stays at index 0.
            LaunchTimeList = new()
            {
                new() { Name = T("LaunchTime_Infinite"), Id = 0 }
            };
            // Adds Ids 1 through 63 inclusive, 63 entries, giving 64 in total with Id 0. Each Name
            // is five times its Id, written as plain digits without T. For example, Id 1 shows
            // "5", Id 12 shows "60" and Id 63 shows "315". Because Id equals index throughout,
            // LaunchTimeList[i].Id == i for every entry.
            for (int i = 1; i <= 63; i++) LaunchTimeList.Add(new() { Name = $"{i * 5}", Id = i });
            // Four entries with contiguous Ids 0 to 3, so Id and list index coincide. The keys are
            // passed to T exactly as written, so the spelling of the last key must match the key T
            // is given elsewhere for its Name to resolve the same way.
            LaunchPermissionsList = new()
            {
                new() { Name = T("LaunchPermission_Always"), Id = 0 },
                new() { Name = T("LaunchPermission_Match"), Id = 1 },
                new() { Name = T("LaunchPermission_Free"), Id = 2 },
                new() { Name = T("LaunchPermission_OnlyReciver"), Id = 3 }
            };
            // One list carries both named modes plus OFF, with Ids 0, 1 and 2. A single selected
            // Id therefore picks at most one of ReversalEnable and OfflineEnable, never both. Id 0
            // means neither.
            IsOffline_ReversalEnableList = new()
            {
                new() { Name = T("OFF"), Id = 0 },
                new() { Name = T("ReversalEnable"), Id = 1 },
                new() { Name = T("OfflineEnable"), Id = 2 }
            };
            // Eight entries with Ids 0 to 7 in order. The Names are fixed literal text and are not
            // passed through T. The Id, not the Name, is what a selection yields, so
            // ScrambleList[5] has Id 5 and shows "3300".
            ScrambleList = new()
            {
                new() { Name = "2800", Id = 0 },
                new() { Name = "3000", Id = 1 },
                new() { Name = "3100", Id = 2 },
                new() { Name = "3200", Id = 3 },
                new() { Name = "3290", Id = 4 },
                new() { Name = "3300", Id = 5 },
                new() { Name = "3380", Id = 6 },
                new() { Name = "3400", Id = 7 },
            };
            // The pattern match succeeds only when the value stored under ChannelKey is a
            // List<C3_Channel>. A null entry or an object of any other type falls through to the
            // else branch, so List_Model never ends up null from this step.
            if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable[ChannelKey] is
                System.Collections.Generic.List<ZentaRo.Model.Spec.C3_Channel> value)
            {
                // Assigns the very list object held in the hashTable, not a copy. Adding, removing
                // or editing channels through List_Model therefore changes the list that any other
                // reader of that table entry sees.
                this.List_Model = value;
            }
            else
            {
                // The fresh empty list is only assigned to the page. This method does not put it
                // into the hashTable, so the table entry stays as it was and changes to this list
                // are not visible there.
                this.List_Model = new();
            }

            // ContainsKey only checks that the key exists. The `as` cast then yields null when the
            // stored object is not a C3_Settings or is null, so Settings can still be null after
            // this branch. That is why the tone entries built from Settings below use ?. with ??
            // fallbacks. Settings, when found, is the same object stored in the table.
            if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable.ContainsKey("C3_SettingsData"))
                this.Settings = CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable["C3_SettingsData"] as ZentaRo.Model.Spec.C3_Settings;
            else
                this.Settings = new();

            // The para data is only inspected, never stored on the page. If the entry is null or
            // not a C3_Para, the pattern fails and IsNeedEdit is left untouched.
            if (CpsHelper.Comm.RDTP_RRCP_ReadAndWrite.hashTable["C3_ParaData"] is ZentaRo.Model.Spec.C3_Para para_data)
            {
                // Only a SaleArea of exactly 2 changes anything here. Every other value, including
                // 0, leaves the flag as it already was.
                if (para_data.SaleArea == 2)
                {
                    // The flag is only ever set to true in this method, never reset to false. Its
                    // value for any other SaleArea depends on what it held before this ran.
                    IsNeedEdit = true;
                }
            }

            // A collection expression whose 273 entries have Ids 0 to 272 in order, so Id equals
            // index for every entry. Id 0 has Value "0", and Ids 1 to 50 carry plain numeric
            // strings. Ids 51 to 155 have Values of the form D###N, and Ids 156 to 260 repeat the
            // same digit sequence ending in I, offset by 105. For example, Id 60 is "D053N" and Id
            // 165 is "D053I". Ids 261 to 266 are formatted from Settings.CTC1 to CTC6 and Ids 267
            // to 272 from Settings.DPL1 to DPL6. Those strings are computed once here, so later
            // changes to Settings do not update them.
            this.CTCSS_DCSList =
            [
                new() {Name = T("ValueType_Close") , Value = "0" , Id = 0},
            	new() { Name = T("ValueType_1"), Value = "67", Id = 1 },
                new() { Name = T("ValueType_2"), Value = "69.3", Id = 2 },
                new() { Name = T("ValueType_3"), Value = "71.9", Id = 3 },
            	new() { Name = T("ValueType_4"), Value = "74.4", Id = 4 },
                new() { Name = T("ValueType_5"), Value = "77", Id = 5 },
                new() { Name = T("ValueType_6"), Value = "79.7", Id = 6 },
                new() { Name = T("ValueType_7"), Value = "82.5", Id = 7 },
            	new() { Name = T("ValueType_8"), Value = "85.4", Id = 8 },
                new() { Name = T("ValueType_9"), Value = "88.5", Id = 9 },
                new() { Name = T("ValueType_10"), Value = "91.5", Id = 10 },
                new() { Name = T("ValueType_11"), Value = "94.8", Id = 11 },
                new() { Name = T("ValueType_12"), Value = "97.4", Id = 12 },
                new() { Name = T("ValueType_13"), Value = "100", Id = 13 },
            	new() { Name = T("ValueType_14"), Value = "103.5", Id = 14 },
                new() { Name = T("ValueType_15"), Value = "107.2", Id = 15 },
                new() { Name = T("ValueType_16"), Value = "110.9", Id = 16 },
                new() { Name = T("ValueType_17"), Value = "114.8", Id = 17 },
                new() { Name = T("ValueType_18"), Value = "118.8", Id = 18 },
                new() { Name = T("ValueType_19"), Value = "123", Id = 19 },
            	new() { Name = T("ValueType_20"), Value = "127.3", Id = 20 },
                new() { Name = T("ValueType_21"), Value = "131.8", Id = 21 },
                new() { Name = T("ValueType_22"), Value = "136.5", Id = 22 },
                new() { Name = T("ValueType_23"), Value = "141.3", Id = 23 },
                new() { Name = T("ValueType_24"), Value = "146.2", Id = 24 },
                new() { Name = T("ValueType_25"), Value = "151.4", Id = 25 },
            	new() { Name = T("ValueType_26"), Value = "156.7", Id = 26 },
                new() { Name = T("ValueType_27"), Value = "159.8", Id = 27 },
                new() { Name = T("ValueType_28"), Value = "162.2", Id = 28 },
                new() { Name = T("ValueType_29"), Value = "165.5", Id = 29 },
                new() { Name = T("ValueType_30"), Value = "167.9", Id = 30 },
                new() { Name = T("ValueType_31"), Value = "171.3", Id = 31 },
            	new() { Name = T("ValueType_32"), Value = "173.8", Id = 32 },
                new() { Name = T("ValueType_33"), Value = "177.3", Id = 33 },
                new() { Name = T("ValueType_34"), Value = "179.9", Id = 34 },
                new() { Name = T("ValueType_35"), Value = "183.5", Id = 35 },
                new() { Name = T("ValueType_36"), Value = "186.2", Id = 36 },
                new() { Name = T("ValueType_37"), Value = "189.9", Id = 37 },
            	new() { Name = T("ValueType_38"), Value = "192.8", Id = 38 },
                new() { Name = T("ValueType_39"), Value = "196.6", Id = 39 },
                new() { Name = T("ValueType_40"), Value = "199.5", Id = 40 },
                new() { Name = T("ValueType_41"), Value = "203.5", Id = 41 },
                new() { Name = T("ValueType_42"), Value = "206.5", Id = 42 },
                new() { Name = T("ValueType_43"), Value = "210.7", Id = 43 },
            	new() { Name = T("ValueType_44"), Value = "218.1", Id = 44 },
                new() { Name = T("ValueType_45"), Value = "225.7", Id = 45 },
                new() { Name = T("ValueType_46"), Value = "229.1", Id = 46 },
                new() { Name = T("ValueType_47"), Value = "233.6", Id = 47 },
                new() { Name = T("ValueType_48"), Value = "241.8", Id = 48 },
                new() { Name = T("ValueType_49"), Value = "250.3", Id = 49 },
            	new() { Name = T("ValueType_50"), Value = "254.1", Id = 50 },
                new() { Name = T("ValueType_51"), Value = "D023N", Id = 51 },
                new() { Name = T("ValueType_52"), Value = "D025N", Id = 52 },
                new() { Name = T("ValueType_53"), Value = "D026N", Id = 53 },
                new() { Name = T("ValueType_54"), Value = "D031N", Id = 54 },
                new() { Name = T("ValueType_55"), Value = "D032N", Id = 55 },
            	new() { Name = T("ValueType_56"), Value = "D036N", Id = 56 },
                new() { Name = T("ValueType_57"), Value = "D043N", Id = 57 },
                new() { Name = T("ValueType_58"), Value = "D047N", Id = 58 },
                new() { Name = T("ValueType_59"), Value = "D051N", Id = 59 },
                new() { Name = T("ValueType_60"), Value = "D053N", Id = 60 },
                new() { Name = T("ValueType_61"), Value = "D054N", Id = 61 },
            	new() { Name = T("ValueType_62"), Value = "D065N", Id = 62 },
                new() { Name = T("ValueType_63"), Value = "D071N", Id = 63 },
                new() { Name = T("ValueType_64"), Value = "D072N", Id = 64 },
                new() { Name = T("ValueType_65"), Value = "D073N", Id = 65 },
                new() { Name = T("ValueType_66"), Value = "D074N", Id = 66 },
                new() { Name = T("ValueType_67"), Value = "D114N", Id = 67 },
            	new() { Name = T("ValueType_68"), Value = "D115N", Id = 68 },
                new() { Name = T("ValueType_69"), Value = "D116N", Id = 69 },
                new() { Name = T("ValueType_70"), Value = "D122N", Id = 70 },
                new() { Name = T("ValueType_71"), Value = "D125N", Id = 71 },
                new() { Name = T("ValueType_72"), Value = "D131N", Id = 72 },
            	new() { Name = T("ValueType_73"), Value = "D132N", Id = 73 },
                new() { Name = T("ValueType_74"), Value = "D134N", Id = 74 },
                new() { Name = T("ValueType_75"), Value = "D143N", Id = 75 },
                new() { Name = T("ValueType_76"), Value = "D145N", Id = 76 },
                new() { Name = T("ValueType_77"), Value = "D152N", Id = 77 },
                new() { Name = T("ValueType_78"), Value = "D155N", Id = 78 },
            	new() { Name = T("ValueType_79"), Value = "D156N", Id = 79 },
                new() { Name = T("ValueType_80"), Value = "D162N", Id = 80 },
                new() { Name = T("ValueType_81"), Value = "D165N", Id = 81 },
                new() { Name = T("ValueType_82"), Value = "D172N", Id = 82 },
                new() { Name = T("ValueType_83"), Value = "D174N", Id = 83 },
                new() { Name = T("ValueType_84"), Value = "D205N", Id = 84 },
            	new() { Name = T("ValueType_85"), Value = "D212N", Id = 85 },
                new() { Name = T("ValueType_86"), Value = "D223N", Id = 86 },
                new() { Name = T("ValueType_87"), Value = "D225N", Id = 87 },
                new() { Name = T("ValueType_88"), Value = "D226N", Id = 88 },
                new() { Name = T("ValueType_89"), Value = "D243N", Id = 89 },
                new() { Name = T("ValueType_90"), Value = "D244N", Id = 90 },
            	new() { Name = T("ValueType_91"), Value = "D245N", Id = 91 },
                new() { Name = T("ValueType_92"), Value = "D246N", Id = 92 },
                new() { Name = T("ValueType_93"), Value = "D251N", Id = 93 },
                new() { Name = T("ValueType_94"), Value = "D252N", Id = 94 },
                new() { Name = T("ValueType_95"), Value = "D255N", Id = 95 },
                new() { Name = T("ValueType_96"), Value = "D261N", Id = 96 },
            	new() { Name = T("ValueType_97"), Value = "D263N", Id = 97 },
                new() { Name = T("ValueType_98"), Value = "D265N", Id = 98 },
                new() { Name = T("ValueType_99"), Value = "D266N", Id = 99 },
                new() { Name = T("ValueType_100"), Value = "D271N", Id = 100 },
                new() { Name = T("ValueType_101"), Value = "D274N", Id = 101 },
                new() { Name = T("ValueType_102"), Value = "D306N", Id = 102 },
            	new() { Name = T("ValueType_103"), Value = "D311N", Id = 103 },
                new() { Name = T("ValueType_104"), Value = "D315N", Id = 104 },
                new() { Name = T("ValueType_105"), Value = "D325N", Id = 105 },
                new() { Name = T("ValueType_106"), Value = "D331N", Id = 106 },
                new() { Name = T("ValueType_107"), Value = "D332N", Id = 107 },
                new() { Name = T("ValueType_108"), Value = "D343N", Id = 108 },
            	new() { Name = T("ValueType_109"), Value = "D346N", Id = 109 },
                new() { Name = T("ValueType_110"), Value = "D351N", Id = 110 },
                new() { Name = T("ValueType_111"), Value = "D356N", Id = 111 },
                new() { Name = T("ValueType_112"), Value = "D364N", Id = 112 },
                new() { Name = T("ValueType_113"), Value = "D365N", Id = 113 },
                new() { Name = T("ValueType_114"), Value = "D371N", Id = 114 },
            	new() { Name = T("ValueType_115"), Value = "D411N", Id = 115 },
                new() { Name = T("ValueType_116"), Value = "D412N", Id = 116 },
                new() { Name = T("ValueType_117"), Value = "D413N", Id = 117 },
                new() { Name = T("ValueType_118"), Value = "D423N", Id = 118 },
                new() { Name = T("ValueType_119"), Value = "D431N", Id = 119 },
                new() { Name = T("ValueType_120"), Value = "D432N", Id = 120 },
            	new() { Name = T("ValueType_121"), Value = "D445N", Id = 121 },
                new() { Name = T("ValueType_122"), Value = "D446N", Id = 122 },
                new() { Name = T("ValueType_123"), Value = "D452N", Id = 123 },
                new() { Name = T("ValueType_124"), Value = "D454N", Id = 124 },
                new() { Name = T("ValueType_125"), Value = "D455N", Id = 125 },
                new() { Name = T("ValueType_126"), Value = "D462N", Id = 126 },
            	new() { Name = T("ValueType_127"), Value = "D464N", Id = 127 },
                new() { Name = T("ValueType_128"), Value = "D465N", Id = 128 },
                new() { Name = T("ValueType_129"), Value = "D466N", Id = 129 },
                new() { Name = T("ValueType_130"), Value = "D503N", Id = 130 },
                new() { Name = T("ValueType_131"), Value = "D506N", Id = 131 },
                new() { Name = T("ValueType_132"), Value = "D516N", Id = 132 },
            	new() { Name = T("ValueType_133"), Value = "D523N", Id = 133 },
                new() { Name = T("ValueType_134"), Value = "D526N", Id = 134 },
                new() { Name = T("ValueType_135"), Value = "D532N", Id = 135 },
                new() { Name = T("ValueType_136"), Value = "D546N", Id = 136 },
                new() { Name = T("ValueType_137"), Value = "D565N", Id = 137 },
                new() { Name = T("ValueType_138"), Value = "D606N", Id = 138 },
            	new() { Name = T("ValueType_139"), Value = "D612N", Id = 139 },
                new() { Name = T("ValueType_140"), Value = "D624N", Id = 140 },
                new() { Name = T("ValueType_141"), Value = "D627N", Id = 141 },
                new() { Name = T("ValueType_142"), Value = "D631N", Id = 142 },
                new() { Name = T("ValueType_143"), Value = "D632N", Id = 143 },
                new() { Name = T("ValueType_144"), Value = "D645N", Id = 144 },
            	new() { Name = T("ValueType_145"), Value = "D654N", Id = 145 },
                new() { Name = T("ValueType_146"), Value = "D662N", Id = 146 },
                new() { Name = T("ValueType_147"), Value = "D664N", Id = 147 },
                new() { Name = T("ValueType_148"), Value = "D703N", Id = 148 },
                new() { Name = T("ValueType_149"), Value = "D712N", Id = 149 },
                new() { Name = T("ValueType_150"), Value = "D723N", Id = 150 },
            	new() { Name = T("ValueType_151"), Value = "D731N", Id = 151 },
                new() { Name = T("ValueType_152"), Value = "D732N", Id = 152 },
                new() { Name = T("ValueType_153"), Value = "D734N", Id = 153 },
                new() { Name = T("ValueType_154"), Value = "D743N", Id = 154 },
                new() { Name = T("ValueType_155"), Value = "D754N", Id = 155 },
                new() { Name = T("ValueType_156"), Value = "D023I", Id = 156 },
            	new() { Name = T("ValueType_157"), Value = "D025I", Id = 157 },
                new() { Name = T("ValueType_158"), Value = "D026I", Id = 158 },
                new() { Name = T("ValueType_159"), Value = "D031I", Id = 159 },
                new() { Name = T("ValueType_160"), Value = "D032I", Id = 160 },
                new() { Name = T("ValueType_161"), Value = "D036I", Id = 161 },
            	new() { Name = T("ValueType_162"), Value = "D043I", Id = 162 },
                new() { Name = T("ValueType_163"), Value = "D047I", Id = 163 },
                new() { Name = T("ValueType_164"), Value = "D051I", Id = 164 },
                new() { Name = T("ValueType_165"), Value = "D053I", Id = 165 },
                new() { Name = T("ValueType_166"), Value = "D054I", Id = 166 },
                new() { Name = T("ValueType_167"), Value = "D065I", Id = 167 },
            	new() { Name = T("ValueType_168"), Value = "D071I", Id = 168 },
                new() { Name = T("ValueType_169"), Value = "D072I", Id = 169 },
                new() { Name = T("ValueType_170"), Value = "D073I", Id = 170 },
                new() { Name = T("ValueType_171"), Value = "D074I", Id = 171 },
                new() { Name = T("ValueType_172"), Value = "D114I", Id = 172 },
                new() { Name = T("ValueType_173"), Value = "D115I", Id = 173 },
            	new() { Name = T("ValueType_174"), Value = "D116I", Id = 174 },
                new() { Name = T("ValueType_175"), Value = "D122I", Id = 175 },
                new() { Name = T("ValueType_176"), Value = "D125I", Id = 176 },
                new() { Name = T("ValueType_177"), Value = "D131I", Id = 177 },
                new() { Name = T("ValueType_178"), Value = "D132I", Id = 178 },
                new() { Name = T("ValueType_179"), Value = "D134I", Id = 179 },
            	new() { Name = T("ValueType_180"), Value = "D143I", Id = 180 },
                new() { Name = T("ValueType_181"), Value = "D145I", Id = 181 },
                new() { Name = T("ValueType_182"), Value = "D152I", Id = 182 },
                new() { Name = T("ValueType_183"), Value = "D155I", Id = 183 },
                new() { Name = T("ValueType_184"), Value = "D156I", Id = 184 },
                new() { Name = T("ValueType_185"), Value = "D162I", Id = 185 },
            	new() { Name = T("ValueType_186"), Value = "D165I", Id = 186 },
                new() { Name = T("ValueType_187"), Value = "D172I", Id = 187 },
                new() { Name = T("ValueType_188"), Value = "D174I", Id = 188 },
                new() { Name = T("ValueType_189"), Value = "D205I", Id = 189 },
                new() { Name = T("ValueType_190"), Value = "D212I", Id = 190 },
                new() { Name = T("ValueType_191"), Value = "D223I", Id = 191 },
            	new() { Name = T("ValueType_192"), Value = "D225I", Id = 192 },
                new() { Name = T("ValueType_193"), Value = "D226I", Id = 193 },
                new() { Name = T("ValueType_194"), Value = "D243I", Id = 194 },
                new() { Name = T("ValueType_195"), Value = "D244I", Id = 195 },
                new() { Name = T("ValueType_196"), Value = "D245I", Id = 196 },
                new() { Name = T("ValueType_197"), Value = "D246I", Id = 197 },
            	new() { Name = T("ValueType_198"), Value = "D251I", Id = 198 },
                new() { Name = T("ValueType_199"), Value = "D252I", Id = 199 },
                new() { Name = T("ValueType_200"), Value = "D255I", Id = 200 },
                new() { Name = T("ValueType_201"), Value = "D261I", Id = 201 },
                new() { Name = T("ValueType_202"), Value = "D263I", Id = 202 },
                new() { Name = T("ValueType_203"), Value = "D265I", Id = 203 },
            	new() { Name = T("ValueType_204"), Value = "D266I", Id = 204 },
                new() { Name = T("ValueType_205"), Value = "D271I", Id = 205 },
                new() { Name = T("ValueType_206"), Value = "D274I", Id = 206 },
                new() { Name = T("ValueType_207"), Value = "D306I", Id = 207 },
                new() { Name = T("ValueType_208"), Value = "D311I", Id = 208 },
                new() { Name = T("ValueType_209"), Value = "D315I", Id = 209 },
            	new() { Name = T("ValueType_210"), Value = "D325I", Id = 210 },
                new() { Name = T("ValueType_211"), Value = "D331I", Id = 211 },
                new() { Name = T("ValueType_212"), Value = "D332I", Id = 212 },
                new() { Name = T("ValueType_213"), Value = "D343I", Id = 213 },
                new() { Name = T("ValueType_214"), Value = "D346I", Id = 214 },
                new() { Name = T("ValueType_215"), Value = "D351I", Id = 215 },
            	new() { Name = T("ValueType_216"), Value = "D356I", Id = 216 },
                new() { Name = T("ValueType_217"), Value = "D364I", Id = 217 },
                new() { Name = T("ValueType_218"), Value = "D365I", Id = 218 },
                new() { Name = T("ValueType_219"), Value = "D371I", Id = 219 },
                new() { Name = T("ValueType_220"), Value = "D411I", Id = 220 },
                new() { Name = T("ValueType_221"), Value = "D412I", Id = 221 },
            	new() { Name = T("ValueType_222"), Value = "D413I", Id = 222 },
                new() { Name = T("ValueType_223"), Value = "D423I", Id = 223 },
                new() { Name = T("ValueType_224"), Value = "D431I", Id = 224 },
                new() { Name = T("ValueType_225"), Value = "D432I", Id = 225 },
                new() { Name = T("ValueType_226"), Value = "D445I", Id = 226 },
                new() { Name = T("ValueType_227"), Value = "D446I", Id = 227 },
            	new() { Name = T("ValueType_228"), Value = "D452I", Id = 228 },
                new() { Name = T("ValueType_229"), Value = "D454I", Id = 229 },
                new() { Name = T("ValueType_230"), Value = "D455I", Id = 230 },
                new() { Name = T("ValueType_231"), Value = "D462I", Id = 231 },
                new() { Name = T("ValueType_232"), Value = "D464I", Id = 232 },
                new() { Name = T("ValueType_233"), Value = "D465I", Id = 233 },
            	new() { Name = T("ValueType_234"), Value = "D466I", Id = 234 },
                new() { Name = T("ValueType_235"), Value = "D503I", Id = 235 },
                new() { Name = T("ValueType_236"), Value = "D506I", Id = 236 },
                new() { Name = T("ValueType_237"), Value = "D516I", Id = 237 },
                new() { Name = T("ValueType_238"), Value = "D523I", Id = 238 },
                new() { Name = T("ValueType_239"), Value = "D526I", Id = 239 },
            	new() { Name = T("ValueType_240"), Value = "D532I", Id = 240 },
                new() { Name = T("ValueType_241"), Value = "D546I", Id = 241 },
                new() { Name = T("ValueType_242"), Value = "D565I", Id = 242 },
                new() { Name = T("ValueType_243"), Value = "D606I", Id = 243 },
                new() { Name = T("ValueType_244"), Value = "D612I", Id = 244 },
                new() { Name = T("ValueType_245"), Value = "D624I", Id = 245 },
            	new() { Name = T("ValueType_246"), Value = "D627I", Id = 246 },
                new() { Name = T("ValueType_247"), Value = "D631I", Id = 247 },
                new() { Name = T("ValueType_248"), Value = "D632I", Id = 248 },
                new() { Name = T("ValueType_249"), Value = "D645I", Id = 249 },
                new() { Name = T("ValueType_250"), Value = "D654I", Id = 250 },
                new() { Name = T("ValueType_251"), Value = "D662I", Id = 251 },
            	new() { Name = T("ValueType_252"), Value = "D664I", Id = 252 },
                new() { Name = T("ValueType_253"), Value = "D703I", Id = 253 },
                new() { Name = T("ValueType_254"), Value = "D712I", Id = 254 },
                new() { Name = T("ValueType_255"), Value = "D723I", Id = 255 },
                new() { Name = T("ValueType_256"), Value = "D731I", Id = 256 },
                new() { Name = T("ValueType_257"), Value = "D732I", Id = 257 },
            	new() { Name = T("ValueType_258"), Value = "D734I", Id = 258 },
                new() { Name = T("ValueType_259"), Value = "D743I", Id = 259 },
                new() { Name = T("ValueType_260"), Value = "D754I", Id = 260 },
                new() { Name = $"261({(Settings?.CTC1??67.0M):N1})", Value =  $"{Settings?.CTC1??67}", Id = 261},
                new() { Name = $"262({(Settings?.CTC2??67.0M):N1})", Value =  $"{Settings?.CTC2??67}", Id = 262},
                new() { Name = $"263({(Settings?.CTC3??67.0M):N1})", Value =  $"{Settings?.CTC3??67}", Id = 263},
                new() { Name = $"264({(Settings?.CTC4??67.0M):N1})", Value =  $"{Settings?.CTC4??67}", Id = 264},
                new() { Name = $"265({(Settings?.CTC5??67.0M):N1})", Value =  $"{Settings?.CTC5??67}", Id = 265},
                new() { Name = $"266({(Settings?.CTC6??67.0M):N1})", Value =  $"{Settings?.CTC6??67}", Id = 266},
                new() { Name = $"267(D{Settings?.DPL1.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL1.ToString().PadLeft(3, '0')??"001"}N", Id = 267},
                new() { Name = $"268(D{Settings?.DPL2.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL2.ToString().PadLeft(3, '0')??"001"}N", Id = 268},
                new() { Name = $"269(D{Settings?.DPL3.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL3.ToString().PadLeft(3, '0')??"001"}N", Id = 269},
                new() { Name = $"270(D{Settings?.DPL4.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL4.ToString().PadLeft(3, '0')??"001"}N", Id = 270},
                new() { Name = $"271(D{Settings?.DPL5.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL5.ToString().PadLeft(3, '0')??"001"}N", Id = 271},
                new() { Name = $"272(D{Settings?.DPL6.ToString().PadLeft(3, '0')??"001"}N)", Value =  $"D{Settings?.DPL6.ToString().PadLeft(3, '0')??"001"}N", Id = 272},
            ];
            
            // Returns the base class's task directly instead of awaiting it. Every field above is
            // therefore already assigned when the caller receives the task, whatever the base
            // initialization then does. Because the last twelve tone entries are frozen strings, a
            // change to the CTC or DPL settings shows in this list only after initialization runs
            // again. In the Ids 261 to 266 entries, the Name formats the value with N1 and the
            // Value uses its default text. With CTC1 of 100 this gives "261(100.0)", with a
            // culture-dependent separator, and Value "100". With Settings null they fall back to
            // 67. In the DPL entries, a DPL1 of 23 is zero-padded to three digits, giving Name
            // "267(D023N)" and Value "D023N". If Settings is null, "001" is used instead, giving
            // "D001N".
            return base.OnInitializedAsync();
        }
    }
}
