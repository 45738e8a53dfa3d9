namespace Lantedex.Utils
{
    #region references
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Reflection;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.ComponentModel;
    using System.Security;
    #endregion references

    public static class Common
    {
        public static char[] atoz
        {
            get
            {
                return Enumerable.Range(97, 26).Select(i => (char)i).ToArray();
            }
        }
        public static char[] ATOZ
        {
            get
            {
                return Enumerable.Range(65, 26).Select(i => (char)i).ToArray();
            }
        }

        /// <summary>
        /// Load static embedded resource from string
        /// <remarks> C# only wonderment </remarks>
        /// </summary>
        /// <typeparam name="TItem">Type</typeparam>
        /// <param name="item">item of type TItem</param>
        /// <param name="resource">format: currentnamespace.filename.ext</param>
        /// <returns>string</returns>
        public static string GetEmbeddedResource<TItem>(this TItem item, string resource) where TItem : class
        {
            string embeddedResource = null;
            try
            {
                var assembly = Assembly.GetAssembly(typeof(TItem));
                using (var stream = assembly.GetManifestResourceStream(resource))
                {
                    if (stream == null)
                        throw new Exception(@"Embedded resource " + resource + @" doesn't exists");

                    var buffer = new byte[stream.Length];
                    stream.Position = 0;
                    stream.Read(buffer, 0, (int)stream.Length);
                    embeddedResource = Encoding.UTF8.GetString(buffer).TrimStart('\uFEFF');
                };
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return embeddedResource;
        }

        /// <summary>
        /// Depth of inheritance
        /// </summary>
        /// <param name="type">start type</param>
        /// <returns>count</returns>
        public static int Depth(Type type)
        {
            return type.BaseType == null ? 0 : 1 + Depth(type.BaseType);
        }

        /// <summary>
        /// Get variable name from expression
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="expr">expression</param>
        /// <returns>variable name</returns>
        public static string GetVariableName<T>(Expression<Func<T>> expr)
        {
            return (expr.Body as MemberExpression).Member.Name;
        }

        /// <summary>
        /// Format DateTime for filename
        /// <remarks>replace / and : with . for OS</remarks>
        /// </summary>
        /// <param name="dt">DateTime</param>
        /// <returns>DateTime formatted in a string</returns>
        public static string FormatDateTimeForOs(DateTime dt)
        {
            return Regex.Replace(dt.ToString(), @"[/:]", ".");
        }

        /// <summary>
        /// Convert Enum to enum notation
        /// </summary>
        /// <param name="e">Enumeration</param>
        /// <returns>full enum name</returns>
        public static string EnumToString(Enum e)
        {
            return e != null ? e.GetType().FullName + @"." + Enum.GetName(e.GetType(), e) : null;
        }

        /// <summary>
        /// Get Enum from enum notation
        /// </summary>
        /// <param name="s">notation string</param>
        /// <returns>Enum</returns>
        public static Enum EnumFromString(string s)
        {
            Enum e = null;

            Match m = Regex.Match(s, @"(.+)(\.)(.+)");
            if (m.Groups.Count == 4)
            {
                string type = m.Groups[1].Value;
                string value = m.Groups[3].Value;
                Type t = Assembly.GetCallingAssembly().GetType(type); // only works for types from calling assembly
                if (t == null) return null;
                foreach (var v in Enum.GetValues(t))
                {
                    if (EnumToString(v as Enum) == type + @"." + value)
                    {
                        e = v as Enum; break;
                    }
                }
            }

            return e;
        }

        /// <summary>
        /// Invoke a process w/ arguments and parameters
        /// </summary>
        /// <param name="path">Full filepath (exe only)</param>
        /// <param name="args">arguments</param>
        /// <param name="domain">username FQDN</param>
        /// <param name="username">username</param>
        /// <param name="password">Securestring of username password</param>
        public static string RunCommand(string path, string args, string domain = null, string username = null, SecureString password = null)
        {
            ProcessStartInfo psi = new ProcessStartInfo(path, args)
            {
                LoadUserProfile = true,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(path)),
                Domain = !domain.IsNullOrEmpty() ? domain : null,
                UserName = !username.IsNullOrEmpty() ? username : null,
                Password = password,
            };

            string ret = String.Empty, stderr = String.Empty;
            var sbout = new StringBuilder(String.Empty);
            var sberr = new StringBuilder(String.Empty);

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.EnableRaisingEvents = true;
                    process.OutputDataReceived += (s, e) => sbout.Append(e.Data != null ? (sbout.Length > 0 ? Environment.NewLine : String.Empty) + e.Data : String.Empty);
                    process.ErrorDataReceived += (s, e) => sberr.Append(e.Data != null ? (sberr.Length > 0 ? Environment.NewLine : String.Empty) + e.Data : String.Empty);

                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    process.WaitForExit();
                }
            }
            catch (Win32Exception tw)
            {
                tw.Print();
            }
            catch (Exception ex)
            {
                ex.Print();
            }

            ret = sbout.ToString();
            stderr = sberr.ToString();
            return String.Format("{0}{1}", ret, String.IsNullOrEmpty(stderr) ? "" : " stderr = " + stderr);
        }

        /// <summary>
        /// Invoke a process w/ arguments and parameters
        /// </summary>
        /// <param name="path">Full filepath (exe only)</param>
        /// <param name="args">arguments</param>
        public static int RunProcess(string path, string args, Action<object, DataReceivedEventArgs> stdout = null, Action<object, DataReceivedEventArgs> stderr = null)
        {
            int exitCode = unchecked((int)0xDEADBEEF);

            ProcessStartInfo psi = new ProcessStartInfo(path, args)
            {
                LoadUserProfile = true,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(path)),
            };

            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.EnableRaisingEvents = true;
#if DEBUG
                    if (Debugger.IsAttached)
                    {
                        process.OutputDataReceived += (s, e) => Debug.WriteLine(@"stdout=" + e.Data);
                        process.ErrorDataReceived += (s, e) => Debug.WriteLine(@"stderr=" + e.Data);
                    }
#endif
                    if (stdout != null)
                        process.OutputDataReceived += new DataReceivedEventHandler(stdout);
                    if (stderr != null)
                        process.ErrorDataReceived += new DataReceivedEventHandler(stderr);
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                    exitCode = process.ExitCode;
                }
            }
            catch (Exception ex)
            {
                ex.Print();
                throw ex;
            }

            return exitCode;
        }

        public const double BYTES_PER_MB = 1048576;
        public const string XML_EXT = ".xml";

        /// <summary>
        /// Get binary bit representation of int
        /// </summary>
        /// <param name="value">int</param>
        /// <returns>string</returns>
        public static string BitView(int value)
        {
            string bits = "";
            for (int i = 31; i >= 0 /* or for larger int, use 63 as the starting number*/; i--)
                bits += (value & (1 << i)) != 0 ? '1' : '0';
            return bits;
        }

        /// <summary>
        /// Extract flags from bitwise flag
        /// </summary>
        /// <param name="flags">Bitwise flag</param>
        /// <returns>int[]</returns>
        public static int[] ExtractFlags(int flags)
        {
            List<int> arr = new List<int>();

            // scan flags
            for (int i = 31; i >= 0 && flags != 0; i--)
            {
                int bit = 1 << i;
                if ((bit & flags) != 0)
                {
                    arr.Add(bit); flags ^= bit;
                }
            }

            return arr.ToArray();
        }

        public static object InvokeGetMember(MemberInfo member, object target)
        {
            object result = null;

            switch (member.MemberType)
            {
                case MemberTypes.Property:
                    result = InvokeGetMember((member as PropertyInfo).GetGetMethod(), target);
                    break;
                case MemberTypes.Field:
                    result = (member as FieldInfo).GetValue(target);
                    break;
                case MemberTypes.Method:
                    result = (member as MethodInfo).Invoke(target, null);
                    break;
                default:
                    throw new Exception(@"wtf");
            }

            return result;
        }

        public static void InvokeSetMember(MemberInfo member, object target, params object[] values)
        {
            object result = ConvertToMemberTypes(member, values);

            switch (member.MemberType)
            {
                case MemberTypes.Property:
                    (member as PropertyInfo).GetSetMethod().Invoke(target, new[] { result });
                    break;
                case MemberTypes.Field:
                    (member as FieldInfo).SetValue(target, result);
                    break;
                case MemberTypes.Method:
                    (member as MethodInfo).Invoke(target, result as object[]);
                    break;
                default:
                    throw new Exception(@"wtf");
            }
        }

        public static object ConvertToMemberTypes(MemberInfo member, params object[] values)
        {
            object obj = null;

            switch (member.MemberType)
            {
                case MemberTypes.Property:
                    obj = ConvertToType((member as PropertyInfo).PropertyType, values);
                    break;
                case MemberTypes.Field:
                    obj = ConvertToType((member as FieldInfo).FieldType, values);
                    break;
                case MemberTypes.Method:
                    var meparams = (member as MethodInfo).GetParameters().Select(p => p.ParameterType).ToArray();
                    // if more than 1 array pretty much invalid
                    if (meparams.Count(t => t.IsArray) > 1)
                        throw new Exception(@"wtf");
                    obj = ZipTypesAndValues(meparams, values);
                    break;
                default:
                    throw new Exception(@"wtf");
            }

            return obj;
        }

        public static object[] ZipTypesAndValues(Type[] types, object[] values)
        {
            var objlist = new List<object>();

            for (int i = 0; i < types.Length; i++)
            {
                Type type = types[i];
                object value = values[i];

                if (type.IsArray)
                {
                    if (i == types.Length - 1)
                    {
                        objlist.Add(ConvertToType(type, values.Skip(i).ToArray()));
                    }
                    else
                    {
                        // meaning we need to preform some magic
                        var objarr = ZipTypesAndValues(
                            types.Skip(i).Reverse().ToArray(),
                            values.Skip(i).Reverse().ToArray()
                        );
                        objlist.AddRange(objarr.Reverse());
                    }
                }
                else
                {
                    objlist.Add(
                        ConvertToType(type, value)
                    );
                }
            }

            return objlist.ToArray();
        }

        public static object ConvertToType(Type type, params object[] values)
        {
            object obj = null;

            switch (values.Length)
            {
                case 0:
                    throw new Exception(@"wtf");
                case 1:
                    obj = Convert(type, values.First());
                    break;
                default:
                    obj = Convert(type, values);
                    break;
            }

            return obj;
        }

        static object Convert(Type type, object obj)
        {
            TypeConverter converter = GetConverter(type);
            object converted = obj; // just set object to the same
            if (!type.Equals(obj.GetType()))
                converted = converter.ConvertFrom(obj); // call conversion, if not
            return converted;
        }

        public static TypeConverter GetConverter(Type type)
        {
            TypeConverter converter = null;
            ConstructorInfo ctor = null;

            Type[] types = type.IsArray ? new[] { type.GetElementType() } : type.GetGenericArguments();

            if (type.IsArray)
            {
                // array converter
                ctor = typeof(ArrayConverter<>).MakeGenericType(types).GetConstructor(Type.EmptyTypes);
                converter = ctor.Invoke(null) as TypeConverter;
            }
            else if (type.IsGenericType)
            {
                // generic nullable
                if (type.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
                {
                    converter = new NullableConverter(type);
                }
                else if (type.GetGenericTypeDefinition().Equals(typeof(List<>)))
                {
                    // list converter
                    ctor = typeof(ListConverter<>).MakeGenericType(types).GetConstructor(Type.EmptyTypes);
                    converter = ctor.Invoke(null) as TypeConverter;
                }
                else if (type.GetGenericTypeDefinition().Equals(typeof(Dictionary<,>)))
                {
                    // dictionary converter
                    ctor = typeof(DictionaryConverter<,>).MakeGenericType(types).GetConstructor(Type.EmptyTypes);
                    converter = ctor.Invoke(null) as TypeConverter;
                }
            }
            else
                converter = TypeDescriptor.GetConverter(type);

            return converter;
        }

        // not currently integrated will integrate if ever needed
        public static bool ParseArray<T>(object input, ref object output)
        {
            bool success = false;

            output = new[] { input as string };
            var tmparr = new ArrayList(); // could be improved

            var mc = Regex.Matches(input as string, @"{[^{]+[^}]}");

            for (int i = 0; i < mc.Count; i++)
            {
                Match mmc = Regex.Match(mc[i].ToString(), @"(\{ *)(.*)( *\})");

                string tmpval = input as string;
                var split = new[] { tmpval };
                var tmp = new T[split.Length];

                if (mmc.Success && mmc.Groups.Count == 4)
                {
                    string tmpxlist = Regex.Replace(mmc.Groups[2].Value, @"^ +| +$", @"");
                    // handle variable array inputs
                    split = Regex.Split(tmpxlist, @", *");
                    tmp = new T[split.Length];
                }
                else
                {
                    // just a standard type assume it is correctly typed i.e "1" is 1
                    split = new[] { input as string };
                    tmp = new T[] { default(T) };
                }

                if (split != null && tmp != null)
                {
                    Type outT = typeof(T);
                    TypeConverter converter = null;

                    if (outT.IsArray && outT.GetArrayRank() > 0)
                    {
                        // could be improved
                        converter = TypeDescriptor.GetConverter(outT.GetElementType());
                        if (converter != null)
                        {
                            tmparr.Add(split);
                            output = tmparr.ToArray(typeof(T)) as T[];
                        }
                    }
                    else
                    {
                        converter = TypeDescriptor.GetConverter(outT);

                        if (converter != null)
                        {
                            for (int s = 0; s < split.Length; s++)
                                tmp[s] = (T)converter.ConvertFromInvariantString(split[s]);
                            output = tmp;
                        }
                    }
                    success = true;
                }
            }

            return success;
        }

        public static bool ParseArray<K, V>(object input, ref object output)
        {
            bool success = false;
            output = input;

            Match mc = Regex.Match(input as string, @"(\{ *)(.*)( *\})");
            if (mc.Success)
            {
                throw new NotImplementedException(@"dictionary support to come");
            }

            return success;
        }

        /// <summary>
        /// Get work week and year for given date
        /// </summary>
        /// <param name="dt">Date)</param>
        /// <returns>weeknumber</returns>
        public static string GetWorkWeek(DateTime dt)
        {
            string weeknumber = "";
            int cyear = dt.Year;
            int nyear = cyear + 1;
            DateTime tmp = dt.AddDays(-(int)dt.DayOfWeek); // normalize to begin on sunday so others end/start on sunday

            if (DateTime.Parse(@"01-JAN-" + nyear.ToString(), CultureInfo.InvariantCulture).Subtract(tmp).Days < 7)
                weeknumber = (nyear * 100 + 1).ToString();
            else
            {
                DateTime firstDayOfCurrentYear = DateTime.Parse(@"01-JAN-" + cyear.ToString(), CultureInfo.InvariantCulture);
                int daysOffset = (int)firstDayOfCurrentYear.DayOfWeek;
                DateTime firstWeekStart = firstDayOfCurrentYear.AddDays(-daysOffset); // normalize to begin on sunday so others end/start on sunday
                TimeSpan span = dt.Subtract(firstWeekStart);
                int weeks = (span.Days / 7) + 1;
                weeknumber = (cyear * 100 + weeks).ToString();
            }

            return weeknumber;
        }

        /// <summary>
        /// Convert string to regex pattern
        /// </summary>
        /// <param name="str">string</param>
        /// <returns>regex pattern</returns>
        public static string StringToRegexPattern(string str)
        {
            return Regex.Escape(str);
        }

        /// <summary>
        /// Convert a filename wildcard pattern to regex pattern
        /// </summary>
        /// <param name="pattern">Normal wildcard pattern (supports only * and ?)</param>
        /// <returns>regex string</returns>
        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
        }

        /// <summary>
        /// Find files from src path using wildcard pattern
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of filepaths</returns>
        public static string[] FindFiles(string src, SearchOption option, bool filenameOnly, params string[] patterns)
        {
            return FindFiles(src, option, -1, null, filenameOnly, patterns);
        }

        /// <summary>
        /// Find files from src path using wildcard pattern
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of filepaths</returns>
        public static string[] FindFiles(string src, SearchOption option, double maxFileSize, bool filenameOnly, params string[] patterns)
        {
            return FindFiles(src, option, maxFileSize, null, filenameOnly, patterns);
        }

        /// <summary>
        /// Find files from src path using wildcard pattern with exclusions
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of filepaths</returns>
        public static string[] FindFiles(string src, SearchOption option, string[] exclusions, bool filenameOnly, params string[] patterns)
        {
            return FindFiles(src, option, -1, exclusions, filenameOnly, patterns);
        }

        /// <summary>
        /// Find files from src path using wildcard pattern with exclusions
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of filepaths</returns>
        public static string[] FindFiles(string src, SearchOption option, double maxFileSize, string[] exclusions, bool filenameOnly, params string[] patterns)
        {
            if (patterns.IsNullOrEmpty())
                throw new ArgumentException(@"Common.FindFiles: string[] patterns cannot be null or empty");

            var alist = new List<string>();
            string[] tmp;
            try
            {
                if (!Directory.Exists(src))
                    return null;

                foreach (var pattern in patterns)
                {
                    tmp = Directory.GetFiles(src, pattern, option)
                        .Where(s =>
                        {
                            if (exclusions != null)
                                foreach (var pt in exclusions)
                                    if (Regex.IsMatch(s, StringToRegexPattern(pt)))
                                        return false;
                            if (maxFileSize > 0)
                            {
                                var filesize = GetFileSizeInMB(s);
                                if (filesize > maxFileSize)
                                    return false;
                            }
                            return true;
                        }).ToArray(); // exclusions
                    if (filenameOnly)
                        foreach (var s in tmp) { alist.Add(Path.GetFileName(s)); }
                    else
                        alist.AddRange(tmp);
                }
            }
            catch (Exception ex)
            {
                ex.Print();
            }

            return alist.ToArray();
        }

        /// <summary>
        /// Get size of file in MB
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns>megabytes</returns>
        public static double GetFileSizeInMB(string filename)
        {
            double mbsize = 0;
            FileInfo fi = new FileInfo(filename);
            mbsize += fi.Length;
            double filesize = mbsize / BYTES_PER_MB;
            filesize = Math.Round(filesize, 3); // 3 decimal places
            return filesize;
        }

        /// <summary>
        /// Copy files from src path to dst path using wildcard pattern
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of copied filenames</returns>
        public static string[] CopyFiles(string src, string dst, SearchOption option, params string[] patterns)
        {
            return CopyFiles(src, dst, null, option, -1, null, patterns);
        }

        /// <summary>
        /// Copy files from src path to dst path using wildcard pattern renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of copied filenames</returns>
        public static string[] CopyFiles(string src, string dst, string rename, SearchOption option, params string[] patterns)
        {
            return CopyFiles(src, dst, rename, option, -1, null, patterns);
        }

        /// <summary>
        /// Copy files from src path to dst path using wildcard pattern renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of copied filenames</returns>
        public static string[] CopyFiles(string src, string dst, string rename, SearchOption option, double maxFileSize, params string[] patterns)
        {
            return CopyFiles(src, dst, rename, option, maxFileSize, null, patterns);
        }

        /// <summary>
        /// Copy files from src path to dst path using wildcard pattern with exclusions
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of copied filenames</returns>
        public static string[] CopyFiles(string src, string dst, SearchOption option, string[] exclusions, params string[] patterns)
        {
            return CopyFiles(src, dst, null, option, -1, exclusions, patterns);
        }

        /// <summary>
        /// Copy files from src path to dst path using wildcard pattern with exclusions renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of copied filenames</returns>
        public static string[] CopyFiles(string src, string dst, string rename, SearchOption option, double maxFileSize, string[] exclusions, params string[] patterns)
        {
            var alist = new List<string>();

            try
            {
                string[] fnames = FindFiles(src, option, maxFileSize, exclusions, false, patterns)
                    .Where(f =>
                    {
                        return Path.GetFileNameWithoutExtension(f) != Assembly.GetEntryAssembly().GetName().Name;
                    }).ToArray();

                foreach (var fname in fnames)
                {
                    var toDir = dst;
                    // src is part of the filepath.. crawls entire src directory... strip it out
                    if (option == SearchOption.AllDirectories)
                    {
                        string rsrc = StringToRegexPattern(src),
                        rfile = StringToRegexPattern(Path.GetFileName(fname));
                        var dirstripped = Regex.Replace(fname, @"\A" + rsrc + @"|" + rfile + @"\Z", @"");
                        toDir = Path.Combine(dst, dirstripped.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                    }

                    if (!Directory.Exists(toDir))
                        Directory.CreateDirectory(toDir);

                    // preserve Wtl extensions
                    if (!string.IsNullOrEmpty(rename))
                    {
                        string renameWtlExt = @"";
                        if (fnames.Length > 1)
                            renameWtlExt = @"." + Path.GetFileNameWithoutExtension(fname);
                        toDir = Path.Combine(toDir, rename + renameWtlExt + Path.GetExtension(fname));
                    }
                    else
                        toDir = Path.Combine(toDir, Path.GetFileName(fname));
                    if (Path.GetExtension(fname) == @".wtl")
                        toDir = Path.ChangeExtension(toDir, ".wtl.xml");

                    try
                    {
                        File.Copy(fname, toDir, true);
                    }
                    catch (Exception ex)
                    {
                        ex.Print();
                        continue;
                    }

                    if (File.Exists(toDir))
                        alist.Add(toDir);
                }
            }
            catch (Exception ex)
            {
                ex.Print();
            }

            return alist.ToArray();
        }

        /// <summary>
        /// Move files from src path to dst path using wildcard pattern
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of moved filenames</returns>
        public static string[] MoveFiles(string src, string dst, SearchOption option, params string[] patterns)
        {
            return MoveFiles(src, dst, null, option, -1, null, patterns);
        }

        /// <summary>
        /// Move files from src path to dst path using wildcard pattern renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of moved filenames</returns>
        public static string[] MoveFiles(string src, string dst, string rename, SearchOption option, params string[] patterns)
        {
            return MoveFiles(src, dst, rename, option, -1, null, patterns);
        }

        /// <summary>
        /// Move files from src path to dst path using wildcard pattern renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of moved filenames</returns>
        public static string[] MoveFiles(string src, string dst, string rename, SearchOption option, double maxFileSize, params string[] patterns)
        {
            return MoveFiles(src, dst, rename, option, maxFileSize, null, patterns);
        }

        /// <summary>
        /// Move files from src path to dst path using wildcard pattern with exclusions
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of moved filenames</returns>
        public static string[] MoveFiles(string src, string dst, SearchOption option, string[] exclusions, params string[] patterns)
        {
            return MoveFiles(src, dst, null, option, -1, exclusions, patterns);
        }

        /// <summary>
        /// Move files from src path to dst path using wildcard pattern with exclusions renaming the file to rename
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="dst">Destination path</param>
        /// <param name="rename">Rename file to this string if not null or empty</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="maxFileSize">Maximum filesize allowed</param>
        /// <param name="exclusions">Exclusion paths</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>array of moved filenames</returns>
        public static string[] MoveFiles(string src, string dst, string rename, SearchOption option, double maxFileSize, string[] exclusions, params string[] patterns)
        {
            var taken = FindFiles(src, option, maxFileSize, exclusions, false, patterns)
                .Where(f => Path.GetFileNameWithoutExtension(f) != Assembly.GetEntryAssembly().GetName().Name).ToArray();
            var copied = CopyFiles(src, dst, rename, option, maxFileSize, exclusions, patterns);
            foreach (var fname in taken)
                File.Delete(fname);
            return copied;
        }

        /// <summary>
        /// Delete files using wildcard pattern
        /// </summary>
        /// <param name="src">Source path</param>
        /// <param name="option">Search option equal directory only or recursive</param>
        /// <param name="patterns">Wildcard pattern(s)</param>
        /// <returns>empty array</returns>
        public static string[] DeleteFiles(string src, SearchOption option, params string[] patterns)
        {
            var alist = new List<string>();

            foreach (var pattern in patterns)
            {
                var fnames = Directory.GetFiles(src, pattern, option);
                foreach (var fname in fnames)
                    if (File.Exists(fname))
                        File.Delete(fname);
            }

            return alist.ToArray();
        }

        /// <summary>
        /// Assert 2d Nx2 array can be used
        /// </summary>
        /// <param name="objectArrayNx2"></param>
        /// <returns>bool</returns>
        public static bool AssertNx2(object[][] objectArrayNx2)
        {
            // this is a Nx2 array
            if (objectArrayNx2.IsNullOrEmpty())
                return false;
            else if (!(objectArrayNx2[0] != null && objectArrayNx2[0].Length == 2))
                return false;

            return true;
        }

        /// <summary>
        /// Assert 2d 2xN array can be used
        /// </summary>
        /// <param name="objectArray2xN"></param>
        /// <returns>bool</returns>
        public static bool Assert2xN(object[][] objectArray2xN)
        {
            // this is a 2xN array
            if (objectArray2xN.IsNullOrEmpty())
                return false;
            else if (!(objectArray2xN.GetLength(0) == 2))
                return false;

            return true;
        }

        public static PropertyInfo[] GetProperties(object target, Func<PropertyInfo, bool> predicate)
        {
            return target.GetType().GetProperties().Where(predicate).ToArray();
        }

        public static FieldInfo[] GetFields(object target, Func<FieldInfo, bool> predicate)
        {
            return target.GetType().GetFields().Where(predicate).ToArray();
        }

        public static KeyValuePair<string, object>[] OutputKeyValuePairs(object target, Func<PropertyInfo, bool> predicate)
        {
            var arr = new List<KeyValuePair<string, object>>();

            var nx2 = OutputObjectArraysNx2(target, predicate);
            foreach (var pair in nx2)
                arr.Add(new KeyValuePair<string, object>(pair[0] as string, pair[1]));

            return arr.ToArray();
        }

        /// <summary>
        /// Output target as an Nx2 Object Array
        /// </summary>
        /// <param name="target">Object</param>
        /// <returns>Object[Nx2]</returns>
        public static object[][] OutputObjectArraysNx2(object target, Func<PropertyInfo, bool> predicate)
        {
            object[][] nx2 = null;

            string[] names = GetPropertyNames(target, predicate);
            object[] values = GetPropertyValues(target, predicate);
            nx2 = new object[names.Length][];
            for (int i = 0; i < names.Length; i++)
                nx2[i] = new[] { names[i], values[i] };

            return nx2;
        }

        /// <summary>
        /// Output target as an 2xN Object Array
        /// </summary>
        /// <param name="target">Object</param>
        /// <returns>Object[2xN]</returns>
        public static object[][] OutputObjectArrays2xN(object target, Func<PropertyInfo, bool> predicate)
        {
            object[][] x2n = null;

            string[] names = GetPropertyNames(target, predicate);
            object[] values = GetPropertyValues(target, predicate);
            x2n = new object[][] { names, values };

            return x2n;
        }

        /// <summary>
        /// Get properties from target object's type information
        /// </summary>
        /// <param name="target">Object</param>
        /// <param name="predicate">Func delegate to select properties</param>
        /// <returns>PropertyInfo[]</returns>
        public static string[] GetPropertyNames(object target, Func<PropertyInfo, bool> predicate)
        {
            var properties = GetProperties(target, predicate);
            List<string> list = new List<string>();

            foreach (var prop in properties)
                list.Add(prop.Name);

            return list.ToArray();
        }

        /// <summary>
        /// Get property values of target object selected by predicate
        /// </summary>
        /// <param name="target">Object</param>
        /// <param name="predicate">Func delegate to select properties</param>
        /// <returns>object[]</returns>
        public static object[] GetPropertyValues(object target, Func<PropertyInfo, bool> predicate)
        {
            var properties = GetProperties(target, predicate);
            List<object> list = new List<object>();

            foreach (var prop in properties)
                list.Add(prop.GetValue(target, new object[0]));

            return list.ToArray();
        }

        /// <summary>
        ///  Copy all properties of source (n) that exist on target (m) 
        ///  if source n is a match of the source m
        /// </summary>
        /// <param name="source">source object</param>
        /// <param name="target">target object</param>
        /// <returns></returns>
        public static object Clone(object source, object target)
        {
            var query = from src in source.GetType().GetProperties()
                        join tgt in target.GetType().GetProperties() on new { src.Name, src.PropertyType } equals new { tgt.Name, tgt.PropertyType }
                        select new { Source = src, Target = tgt };

            foreach (var item in query)
            {
                var value = item.Source.GetValue(source, null);
                item.Target.SetValue(target, value, null);
            }

            return target;
        }

        /// <summary>
        /// Copy properties of the source from target with the same name and type as source
        /// Usage: var B = A.CloneTo(new B());
        /// </summary>
        /// <param name="source">source object</param>
        /// <param name="target">target object</param>
        /// <returns></returns>
        public static object CloneTo(this object source, object target) { return Clone(source, target); }

        /// <summary>
        /// Copy properties of the target from source with the same name and type as target
        /// Usage: var B = new B().CloneFrom(A);
        /// </summary>
        /// <param name="target">target object</param>
        /// <param name="source">source object</param>
        /// <returns></returns>
        public static object CloneFrom(this object target, object source) { return Clone(source, target); }
    }
}
