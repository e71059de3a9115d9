/*
 * Turns parsed JSON descriptions of an externally defined scene into runtime objects: resource
 * handles, CGI requests, DAOs, UI game-object builders, and Action delegates compiled from lists
 * of process entries. Each converter checks the entry's type tag and throws VFJsonAnalyzeException
 * on a mismatch, so malformed input mostly fails while building. Process lists go through
 * ConvertDelegate, which chains one Action per entry and records a control_return target in a
 * VFExternalProcessDto. Builder hooks run that Action and then convert the dto's ReturnValue.
 * Operand text is resolved by GetVariableDictionary and the typed Get*Value helpers, and SetValue
 * writes results into the shared variable or preference store.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;


namespace LANNEZO.ExternalScene
{
    /// <summary>
    /// Holds no fields of its own. The only state it touches is the shared Variables and Prefs
    /// stores, reached through GetVariableDictionary and SetValue, plus Time.deltaTime. A value
    /// therefore depends on those stores at the moment it is resolved, which is conversion time for
    /// some settings and run time for others.
    /// </summary>
    public static class VFJsonAnalyzer
    {
        #region BGM

        /// <summary>
        /// A null entry returns null, so an absent BGM key yields no BGM. Otherwise only the type
        /// tag is checked, not resource_type, before file_name is paired with the directory from
        /// ConvertLocalDirectory.
        /// </summary>
        public static IVFResourceBGM ConvertBGM(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            // Type tags are compared as text against the enum member's ToString name, so the JSON
            // must spell the tag exactly as the member is named, here resource.
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFBGM(fileName, localDirectory, null);
        }

        #endregion

        #region Dao

        /// <summary>
        /// Builds a DAO from a dao entry. The tag must be dao, the cgi sub-entry goes through
        /// ConvertCgi, and a callback key is refused with VFUnsupportedException. The DAO is
        /// constructed with a null second argument.
        /// </summary>
        public static IVFDao ConvertDao(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalDaoKey.type, string.Empty) != VFExternalJsonType.dao.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            // The cgi sub-entry is converted before the callback check, so a malformed cgi raises
            // VFJsonAnalyzeException even when a callback key is also present.
            var cgi = ConvertCgi(jsonDic.GetJsonDic(VFExternalDaoKey.cgi));
            if (jsonDic.ContainsKey(VFExternalDaoKey.callback))
            {
                throw new VFUnsupportedException(VFExternalDaoKey.callback.ToString());
            }
            return new VFExternalSceneArrayDao(cgi, null);
        }

        /// <summary>
        /// Converts each element in array order through ConvertDao. A null array gives null rather
        /// than an empty list, and a null element adds a null DAO because ConvertDao passes null
        /// through.
        /// </summary>
        public static IList<IVFDao> ConvertDaoList(VFJsonArray jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            var list = new List<IVFDao>();
            for (var i = 0; i < jsonArray.Count; i++)
            {
                list.Add(ConvertDao(jsonArray.GetJsonDic(i)));
            }
            return list;
        }

        /// <summary>
        /// Converts the DAO and immediately executes it, passing null to Execute. Nothing is
        /// returned to the caller.
        /// </summary>
        public static void ExecuteDao(VFJsonDictionary jsonDic)
        {
            ConvertDao(jsonDic).Execute(null);
        }

        #endregion

        #region GameObject

        /// <summary>
        /// Accepts only panel and scroll_view game objects and returns them typed as
        /// IVFPanelBuilder. Any other object_type throws, unlike ConvertGameObjectBuilder, which
        /// accepts the wider set. A null array returns null.
        /// </summary>
        public static IList<IVFPanelBuilder> ConvertPanelList(VFJsonArray jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            var list = new List<IVFPanelBuilder>();
            for (var i = 0; i < jsonArray.Count; i++)
            {
                var json = jsonArray.GetJsonDic(i);
                if (json == null)
                {
                    return null;
                }
                // The game_object tag is required before object_type is looked at, so an entry of
                // another kind fails here even if its object_type would match.
                if (json.GetString(VFExternalGameObjectKey.type, string.Empty) != VFExternalJsonType.game_object.ToString())
                {
                    throw new VFJsonAnalyzeException(json);
                }
                if (json.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.panel.ToString())
                {
                    list.Add(ConvertPanelBuilder(json));
                }
                else if (json.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.scroll_view.ToString())
                {
                    list.Add(ConvertScrollViewBuilder(json));
                }
                else
                {
                    throw new VFJsonAnalyzeException(json);
                }
            }
            return list;
        }

        /// <summary>
        /// Builds the described object through ConvertGameObjectBuilder and creates it under parent
        /// with no completion callback. The cast selects the Create overload that takes an
        /// Action&lt;GameObject&gt;.
        /// </summary>
        public static void CreateGameObject(VFJsonDictionary jsonDic, GameObject parent)
        {
            ConvertGameObjectBuilder(jsonDic).Create(parent, (Action<GameObject>)null);
        }

        /// <summary>
        /// Compiles a process array into one multicast Action stored in dto.Process, whose entries
        /// run in array order when it is invoked. Entries are converted now, while most operands
        /// are read only when the Action runs. Any entry whose type is not process throws. When a
        /// dto is passed in, its Args stay available to $ARG operands in assign and if processes,
        /// and its Process is replaced.
        /// </summary>
        public static VFExternalProcessDto ConvertDelegate(VFJsonArray jsonArray, VFExternalProcessDto dto = null)
        {
            Action action = null;
            // Reusing a caller's dto keeps the Args that caller set, and the same object is
            // returned, so callers may keep using their own reference.
            dto = dto ?? new VFExternalProcessDto();
            for (var i = 0; i < jsonArray.Count; i++)
            {
                var json = jsonArray.GetJsonDic(i);
                if (json == null)
                {
                    // A null element is skipped rather than rejected, so holes in the array do not
                    // stop compilation.
                    continue;
                }
                if (json.GetString(VFExternalProcessKey.type, string.Empty) != VFExternalJsonType.process.ToString())
                {
                    throw new VFJsonAnalyzeException(json);
                }
                var processType = json.GetString(VFExternalProcessKey.process_type, string.Empty);
                // control_return ends the scan. Its target text is stored unresolved in
                // ReturnValue and later entries are never converted, so the return is recorded at
                // conversion time, before any action runs. Each consumer resolves ReturnValue
                // itself, for example through GetBoolValue for is_destroy or ConvertVector3 for
                // update_rotation.
                if (processType == VFExternalProcessType.control_return.ToString())
                {
                    dto.ReturnValue = json.GetString(VFExternalProcessKey.target, string.Empty);
                    break;
                }
                // ConvertAction returns null for an unrecognised process_type, and ConvertCalc
                // returns null for an unknown operator. Adding null to a delegate leaves it
                // unchanged, so such entries contribute nothing and raise no error.
                action += ConvertAction(processType, json, dto);
            }
            // Process stays null when no entry produced an Action, for example with an empty array
            // or one holding only a control_return. Each caller here checks for null before
            // invoking it.
            dto.Process = action;
            return dto;
        }

        /// <summary>
        /// Builds and runs a process array at once. Any ReturnValue recorded by control_return is
        /// discarded.
        /// </summary>
        public static void ExecuteProcess(VFJsonArray jsonArray)
        {
            var dto = ConvertDelegate(jsonArray);
            if (dto != null && dto.Process != null)
            {
                dto.Process();
            }
        }

        #region Action

        /// <summary>
        /// Dispatches on the process_type text. It recognises eight kinds: calc, assign, create,
        /// control_if, execute_dao, move_scene, method and load_scene. control_return never reaches
        /// here because ConvertDelegate handles it first.
        /// </summary>
        private static Action ConvertAction(string processType, VFJsonDictionary jsonDic, VFExternalProcessDto dto)
        {
            if (processType == VFExternalProcessType.calc.ToString())
            {
                return ConvertCalc(jsonDic);
            }
            if (processType == VFExternalProcessType.assign.ToString())
            {
                return ConvertAssign(jsonDic, dto);
            }
            if (processType == VFExternalProcessType.create.ToString())
            {
                return ConvertCreate(jsonDic);
            }
            if (processType == VFExternalProcessType.control_if.ToString())
            {
                return ConvertIf(jsonDic, dto);
            }
            if (processType == VFExternalProcessType.execute_dao.ToString())
            {
                return ConvertExecuteDao(jsonDic);
            }
            if (processType == VFExternalProcessType.move_scene.ToString())
            {
                return ConvertMoveScene(jsonDic);
            }
            if (processType == VFExternalProcessType.method.ToString())
            {
                return ConvertMethod(jsonDic);
            }
            if (processType == VFExternalProcessType.load_scene.ToString())
            {
                return ConvertLoadScene(jsonDic);
            }
            return null;
        }

        /// <summary>
        /// Validates the operands at conversion time: arg1, the operator and target must be
        /// non-empty, and most operator cases also reject an empty arg2. The returned Action
        /// evaluates the operation and stores the result through SetValue each time it runs, so
        /// $VAR and $PREF operands see the values current at that moment.
        /// </summary>
        private static Action ConvertCalc(VFJsonDictionary jsonDic)
        {
            var arg1 = jsonDic.GetString(VFExternalProcessKey.arg1, string.Empty);
            var arg2 = jsonDic.GetString(VFExternalProcessKey.arg2, string.Empty);
            var op = jsonDic.GetString(VFExternalProcessKey.calc_operator, string.Empty);
            var target = jsonDic.GetString(VFExternalProcessKey.target, string.Empty);
            if (string.IsNullOrEmpty(arg1))
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (string.IsNullOrEmpty(op))
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (string.IsNullOrEmpty(target))
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            // Operand types come from the '#' suffix and are fixed here, before execution.
            // "$VAR(hp)#int" is typed int however the stored value looks. An operand with no
            // recognised suffix, including an empty arg2, is typed string.
            var arg1Type = GetType(arg1);
            var arg2Type = GetType(arg2);

            // Operators are matched as exact strings, so spacing or other spellings fall to the
            // default case.
            switch (op)
            {
                case "+":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, CalcAddition(arg1, arg2, arg1Type, arg2Type));
                    };
                case "-":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, CalcSubtraction(arg1, arg2, arg1Type, arg2Type));
                    };
                case "*":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, CalcMultiplication(arg1, arg2, arg1Type, arg2Type));
                    };
                case "/":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, CalcDivision(arg1, arg2, arg1Type, arg2Type));
                    };
                case "%":
                    return () =>
                    {
                        SetValue(target, CalcSurplus(arg1, arg2, arg1Type, arg2Type));
                    };
                case "||":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeOrCondition(arg1, arg2, arg1Type, arg2Type));
                    };
                case "&&":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeAndCondition(arg1, arg2, arg1Type, arg2Type));
                    };
                case "<":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeLessThan(arg1, arg2, arg1Type, arg2Type));
                    };
                case ">":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeGreaterThan(arg1, arg2, arg1Type, arg2Type));
                    };
                case "<=":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeLessEqual(arg1, arg2, arg1Type, arg2Type));
                    };
                case ">=":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeGreaterEqual(arg1, arg2, arg1Type, arg2Type));
                    };
                case "==":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeEqual(arg1, arg2, arg1Type, arg2Type));
                    };
                case "!=":
                    if (string.IsNullOrEmpty(arg2))
                    {
                        throw new VFJsonAnalyzeException(jsonDic);
                    }
                    return () =>
                    {
                        SetValue(target, JudgeNotEqual(arg1, arg2, arg1Type, arg2Type));
                    };
                // Unary negation uses only arg1. Its bool type is checked when the Action runs,
                // not here.
                case "!":
                    return () =>
                    {
                        SetValue(target, JudgeNot(arg1, arg1Type));
                    };
                // Returning null here means an unknown operator is silently left out of the
                // compiled process list.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Chooses the arithmetic from the two suffix types, trying int, then long, then float.
        /// "2#int" with "3#long" is added as long, and "2#int" with "1.5#float" is added as float.
        /// Any pair involving bool or string falls through to text concatenation, so "a" plus
        /// "1#int" yields "a1".
        /// </summary>
        private static object CalcAddition(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) + GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) + GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) + GetFloatValue(arg2);
            }
            return GetStringValue(arg1) + GetStringValue(arg2);
        }

        /// <summary>
        /// Uses the same type ladder as CalcAddition but has no text fallback. Pairs involving bool
        /// or string throw VFJsonAnalyzeException when the Action runs, not when it is compiled.
        /// </summary>
        private static object CalcSubtraction(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) - GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) - GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) - GetFloatValue(arg2);
            }
            throw new VFJsonAnalyzeException("Cannot do subtraction : arg1 = " + arg1 + ", arg2 = " + arg2);
        }

        /// <summary>
        /// Follows the same ladder. An int pair multiplies in 32-bit arithmetic, which in C#'s
        /// default unchecked context wraps on overflow instead of widening to long.
        /// </summary>
        private static object CalcMultiplication(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) * GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) * GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) * GetFloatValue(arg2);
            }
            throw new VFJsonAnalyzeException("Cannot do multiplication : arg1 = " + arg1 + ", arg2 = " + arg2);
        }

        /// <summary>
        /// Int and long pairs use truncating division, so dividing 7 by 2 as ints stores 3. A zero
        /// divisor of those types throws DivideByZeroException when the Action runs, while float
        /// pairs give infinity or NaN.
        /// </summary>
        private static object CalcDivision(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) / GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) / GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) / GetFloatValue(arg2);
            }
            throw new VFJsonAnalyzeException("Cannot do division : arg1 = " + arg1 + ", arg2 = " + arg2);
        }

        private static object CalcSurplus(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            throw new VFUnsupportedException("Jsonでの%演算処理");
        }

        /// <summary>
        /// Both operands must carry a #bool suffix, checked at run time. The || operator then skips
        /// reading arg2 when arg1 is true.
        /// </summary>
        private static bool JudgeOrCondition(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(bool) || arg2Type != typeof(bool))
            {
                throw new VFJsonAnalyzeException("'OR' can judge only bool variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            return GetBoolValue(arg1) || GetBoolValue(arg2);
        }

        /// <summary>
        /// Follows the same bool-only rule as the OR case. The &amp;&amp; operator skips reading
        /// arg2 once arg1 is false.
        /// </summary>
        private static bool JudgeAndCondition(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(bool) || arg2Type != typeof(bool))
            {
                throw new VFJsonAnalyzeException("'AND' can judge only bool variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            return GetBoolValue(arg1) && GetBoolValue(arg2);
        }

        /// <summary>
        /// Both operands must be int, long or float by suffix, otherwise it throws at run time.
        /// Float is tried first, so any pair containing a float compares as floats. Long comes
        /// next, then int, matching the promotions in IsCalcResultLong and IsCalcResultInt.
        /// </summary>
        private static bool JudgeLessThan(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(int) && arg1Type != typeof(float) && arg1Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Less Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (arg2Type != typeof(int) && arg2Type != typeof(float) && arg2Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Less Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) < GetFloatValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) < GetLongValue(arg2);
            }
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) < GetIntValue(arg2);
            }
            return false;
        }

        /// <summary>
        /// Applies the same numeric checks and the float, long, int order as JudgeLessThan, with
        /// &gt; as the comparison.
        /// </summary>
        private static bool JudgeGreaterThan(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(int) && arg1Type != typeof(float) && arg1Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Greater Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (arg2Type != typeof(int) && arg2Type != typeof(float) && arg2Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Greater Than' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) > GetFloatValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) > GetLongValue(arg2);
            }
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) > GetIntValue(arg2);
            }
            return false;
        }

        /// <summary>
        /// Applies the same numeric checks and promotion order as JudgeLessThan, comparing with
        /// &lt;=.
        /// </summary>
        private static bool JudgeLessEqual(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(int) && arg1Type != typeof(float) && arg1Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Less Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (arg2Type != typeof(int) && arg2Type != typeof(float) && arg2Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Less Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) <= GetFloatValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) <= GetLongValue(arg2);
            }
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) <= GetIntValue(arg2);
            }
            return false;
        }

        /// <summary>
        /// Applies the same numeric checks and promotion order as JudgeLessThan, comparing with
        /// &gt;=.
        /// </summary>
        private static bool JudgeGreaterEqual(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (arg1Type != typeof(int) && arg1Type != typeof(float) && arg1Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Greater Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (arg2Type != typeof(int) && arg2Type != typeof(float) && arg2Type != typeof(long))
            {
                throw new VFJsonAnalyzeException("'Greater Equal' can judge only numeric variable : arg1 = " + arg1 + ", arg2 = " + arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) >= GetFloatValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) >= GetLongValue(arg2);
            }
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) >= GetIntValue(arg2);
            }
            return false;
        }

        /// <summary>
        /// Unlike the ordering tests, equality accepts any types. Numeric pairs compare as int,
        /// long or float, with float compared exactly. Anything else, including bool or a mix such
        /// as bool with int, compares the resolved strings, so "true#bool" == "true" is true.
        /// </summary>
        private static bool JudgeEqual(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) == GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) == GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) == GetFloatValue(arg2);
            }
            return GetStringValue(arg1) == GetStringValue(arg2);
        }

        /// <summary>
        /// Mirrors JudgeEqual with the results negated, including the string fallback for
        /// non-numeric pairs.
        /// </summary>
        private static bool JudgeNotEqual(string arg1, string arg2, Type arg1Type, Type arg2Type)
        {
            if (IsCalcResultInt(arg1Type, arg2Type))
            {
                return GetIntValue(arg1) != GetIntValue(arg2);
            }
            if (IsCalcResultLong(arg1Type, arg2Type))
            {
                return GetLongValue(arg1) != GetLongValue(arg2);
            }
            if (IsCalcResultFloat(arg1Type, arg2Type))
            {
                return GetFloatValue(arg1) != GetFloatValue(arg2);
            }
            return GetStringValue(arg1) != GetStringValue(arg2);
        }

        /// <summary>
        /// Throws unless arg1 has a #bool suffix. Otherwise it inverts the resolved value, so a
        /// $VAR operand whose variable is missing reads as false and gives true.
        /// </summary>
        private static bool JudgeNot(string arg1, Type arg1Type)
        {
            if (arg1Type != typeof(bool))
            {
                throw new VFJsonAnalyzeException("'NOT' can invert only bool variable : arg1 = " + arg1);
            }
            return !GetBoolValue(arg1);
        }

        /// <summary>
        /// True only for int with int, the one pairing that keeps 32-bit arithmetic.
        /// </summary>
        private static bool IsCalcResultInt(Type arg1Type, Type arg2Type)
        {
            return arg1Type == typeof(int) && arg2Type == typeof(int);
        }

        /// <summary>
        /// Any pairing of float with int, long or float promotes to float. Arithmetic tests int and
        /// long before this, while the ordering judges test this first; both orders give the same
        /// choice because the three predicates never overlap.
        /// </summary>
        private static bool IsCalcResultFloat(Type arg1Type, Type arg2Type)
        {
            return arg1Type == typeof(float) && arg2Type == typeof(float) ||
                arg1Type == typeof(int) && arg2Type == typeof(float) ||
                arg1Type == typeof(float) && arg2Type == typeof(int) ||
                arg1Type == typeof(float) && arg2Type == typeof(long) ||
                arg1Type == typeof(long) && arg2Type == typeof(float);
        }

        /// <summary>
        /// Long with long, or long with int in either order, promotes to long. Int with int is left
        /// to IsCalcResultInt.
        /// </summary>
        private static bool IsCalcResultLong(Type arg1Type, Type arg2Type)
        {
            return arg1Type == typeof(long) && arg2Type == typeof(long) ||
                arg1Type == typeof(int) && arg2Type == typeof(long) ||
                arg1Type == typeof(long) && arg2Type == typeof(int);
        }

        /// <summary>
        /// Reads the text after the last '#' as a type name, so "$VAR(x)#float" gives float. Text
        /// with no '#' is checked whole, so "12" is typed string. Only int, float, bool and long
        /// are recognised; every other suffix, including an empty one after a trailing '#', means
        /// string.
        /// </summary>
        private static Type GetType(string str)
        {
            string strType = str.Split(new char[]{'#'})[str.Split(new char[]{'#'}).Length - 1];
            switch (strType)
            {
                case "int":
                    return typeof(int);
                case "float":
                    return typeof(float);
                case "bool":
                    return typeof(bool);
                case "long":
                    return typeof(long);
                default :
                    return typeof(string);
            }
        }

        /// <summary>
        /// The target and value text are fixed here, but the value is resolved when the Action runs
        /// and with the dto, so "$ARG(0)" reads the current event argument. GetObjectValue hands
        /// back the stored object without typed conversion. A literal such as "5#int" therefore
        /// assigns the text "5" that GetVariableDictionary stored for it.
        /// </summary>
        private static Action ConvertAssign(VFJsonDictionary jsonDic,VFExternalProcessDto dto)
        {
            var target = jsonDic.GetString(VFExternalProcessKey.target, string.Empty);
            var value = jsonDic.GetString(VFExternalProcessKey.value, string.Empty);
            return () =>
            {
                SetValue(target, GetObjectValue(value, dto));
            };
        }

        /// <summary>
        /// The game-object builders are converted once here. Each run of the Action then calls
        /// Create on every one of them with no parent argument.
        /// </summary>
        private static Action ConvertCreate(VFJsonDictionary jsonDic)
        {
            var objects = ConvertGameObjectList(jsonDic.GetJsonArray(VFExternalProcessKey.game_object));
            return () =>
            {
                foreach (var go in objects)
                {
                    go.Create((Action<GameObject>)null);
                }
            };
        }

        /// <summary>
        /// The scene name is resolved at conversion, so a "$VAR(next)" name uses the variable's
        /// value when the process list is built, not when the move runs. A missing scene_name key
        /// throws immediately.
        /// </summary>
        private static Action ConvertMoveScene(VFJsonDictionary jsonDic)
        {
            if (!jsonDic.ContainsKey(VFExternalProcessKey.scene_name))
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var sceneName = GetStringValue(jsonDic.GetString(VFExternalProcessKey.scene_name, string.Empty));
            return () =>
            {
                VFExternalVariableManager.MoveScene(sceneName);
            };
        }

        /// <summary>
        /// Needs a file or cgi sub-entry that describes where the next scene's JSON comes from.
        /// When the DAO delivers that dictionary, it is wrapped in a new VFExternalScene and Move
        /// is called on it.
        /// </summary>
        private static Action ConvertLoadScene(VFJsonDictionary jsonDic)
        {
            IVFDao dao = null;
            if (jsonDic.ContainsKey(VFExternalProcessKey.file))
            {
                IVFResource resource = ConvertOtherResource(jsonDic.GetJsonDic(VFExternalProcessKey.file));
                dao = new VFJsonFileReadDicDao(resource, json =>
                {
                    new VFExternalScene(json).Move();
                });
            }
            // Checked after file, so when both keys are present the CGI DAO replaces the file DAO.
            if (jsonDic.ContainsKey(VFExternalProcessKey.cgi))
            {
                IVFCgi cgi = ConvertCgi(jsonDic.GetJsonDic(VFExternalProcessKey.cgi));
                dao = new VFExternalSceneDicDao(cgi, json =>
                {
                    new VFExternalScene(json).Move();
                });
            }
            // With neither key present, dao is still null, and the entry is rejected here at
            // conversion time.
            if (dao == null)
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            return () =>
            {
                dao.Execute(null);
            };
        }

        /// <summary>
        /// The DAO is built once at conversion, and the same instance is executed with a null
        /// argument each time the Action runs.
        /// </summary>
        private static Action ConvertExecuteDao(VFJsonDictionary jsonDic)
        {
            var dao = ConvertDao(jsonDic.GetJsonDic(VFExternalProcessKey.dao));
            return () =>
            {
                dao.Execute(null);
            };
        }

        /// <summary>
        /// Like ConvertMoveScene, the method key is resolved at conversion time and passed
        /// unchanged to ExecuteMethod on every run.
        /// </summary>
        private static Action ConvertMethod(VFJsonDictionary jsonDic)
        {
            if (!jsonDic.ContainsKey(VFExternalProcessKey.method_key))
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            string methodKey = GetStringValue(jsonDic.GetString(VFExternalProcessKey.method_key, string.Empty));
            return () =>
            {
				VFExternalVariableManager.ExecuteMethod (methodKey);
            };
        }

        /// <summary>
        /// Both the judge and the branch are evaluated only when the Action runs. The judge text
        /// goes through GetBoolValue, so a $VAR judge whose variable is missing counts as false and
        /// selects else_process. The chosen branch array is compiled anew through ConvertDelegate
        /// on every run, so its format errors surface at that time.
        /// </summary>
        private static Action ConvertIf(VFJsonDictionary jsonDic, VFExternalProcessDto dto)
        {
            return () =>
            {
                if (GetBoolValue(jsonDic.GetString(VFExternalProcessKey.judge, string.Empty)))
                {
                     var json = jsonDic.GetJsonArray(VFExternalProcessKey.process);
                    if (json != null)
                    {
                        // The branch shares dto's Args, and a control_return inside the branch
                        // replaces the outer ReturnValue, but only when that branch actually runs.
                        var dtoChild = ConvertDelegate(json, new VFExternalProcessDto { Args = dto != null ? dto.Args : null });
                        if (dtoChild.Process != null)
                        {
                            dtoChild.Process();
                        }
                        if (dto != null && dtoChild.ReturnValue != null)
                        {
                            dto.ReturnValue = dtoChild.ReturnValue;
                        }
                    }
                }
                else
                {
                    // A missing else_process array means a false judge does nothing.
                    var json = jsonDic.GetJsonArray(VFExternalProcessKey.else_process);
                    if (json != null)
                    {
                        var dtoChild = ConvertDelegate(json, new VFExternalProcessDto { Args = dto != null ? dto.Args : null });
                        if (dtoChild.Process != null)
                        {
                            dtoChild.Process();
                        }
                        if (dto != null && dtoChild.ReturnValue != null)
                        {
                            dto.ReturnValue = dtoChild.ReturnValue;
                        }
                    }
                }
            };
        }

        #endregion

        #endregion

        #region GameObjectBuilder

        /// <summary>
        /// Dispatches on object_type after confirming the game_object tag. A null entry returns
        /// null, and an object_type outside the listed kinds reaches the final throw.
        /// </summary>
        private static IVFGameObjectBuilder ConvertGameObjectBuilder(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.type, string.Empty) != VFExternalJsonType.game_object.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.panel.ToString())
            {
                return ConvertPanelBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.scroll_view.ToString())
            {
                return ConvertScrollViewBuilder(jsonDic);
            }
            if(jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.image.ToString())
            {
                return ConvertImageBuilder(jsonDic);
            }
            if(jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.button.ToString())
            {
                return ConvertButtonBuilder(jsonDic);
            }
            if(jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.label.ToString())
            {
                return ConvertLabelBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.input.ToString())
            {
                return ConvertInputBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.prefab.ToString())
            {
                return ConvertPrefabBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.movie.ToString())
            {
                return ConvertMovieBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.purchase.ToString())
            {
                return ConvertPurchaseBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.web_view.ToString())
            {
                return ConvertWebViewBuilder(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) == VFExternalGameObjectType.lwf.ToString())
            {
                return ConvertLwfBuilder(jsonDic);
            }
            // Every recognised kind returns earlier, so only unknown object_type text reaches this
            // throw.
            throw new VFJsonAnalyzeException(jsonDic);
        }

        #region ConvertGameObjectBuilder

        /// <summary>
        /// Each Convert*Builder creates its builder with a null constructor argument, applies
        /// SetCommonProperty, and then applies its own type-specific setters.
        /// </summary>
        private static IVFPanelBuilder ConvertPanelBuilder(VFJsonDictionary jsonDic)
        {
            VFPanelBuilder builder = new VFPanelBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetPanelProperty(builder, jsonDic);
            return builder;
        }

        private static VFScrollViewBuilder ConvertScrollViewBuilder(VFJsonDictionary jsonDic)
        {
            VFScrollViewBuilder builder = new VFScrollViewBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetScrollViewProperty(builder, jsonDic);
            return builder;
        }

        private static IVFGameObjectBuilder ConvertImageBuilder(VFJsonDictionary jsonDic)
        {
            VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetImageProperty(builder, jsonDic);
            return builder;
        }

        /// <summary>
        /// A button is built as an image with extra settings. SetImageProperty fills texture,
        /// sprite, size and gesture hooks, and then SetButtonProperty adds the sound, state colours
        /// and click handling.
        /// </summary>
        private static IVFGameObjectBuilder ConvertButtonBuilder(VFJsonDictionary jsonDic)
        {
            VFButtonBuilder builder = new VFButtonBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetImageProperty(builder, jsonDic);
            SetButtonProperty(builder, jsonDic);
            return builder;
        }

        private static IVFGameObjectBuilder ConvertLabelBuilder(VFJsonDictionary jsonDic)
        {
            VFLabelBuilder builder = new VFLabelBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetLabelProperty(builder, jsonDic);
            return builder;
        }

        private static IVFGameObjectBuilder ConvertInputBuilder(VFJsonDictionary jsonDic)
        {
            VFInputBuilder builder = new VFInputBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetInputProperty(builder, jsonDic);
            return builder;
        }

        private static IVFGameObjectBuilder ConvertPrefabBuilder(VFJsonDictionary jsonDic)
        {
            VFPrefabBuilder builder = new VFPrefabBuilder(null);
            SetCommonProperty(builder, jsonDic);
            SetPrefabProperty(builder, jsonDic);
            return builder;
        }

        /// <summary>
        /// Checks the tag and the lwf object_type itself. It then takes the animation file from the
        /// nested lwf entry, whose file_name and root and path are read like other resources.
        /// is_repeat is resolved once, here.
        /// </summary>
        private static IVFGameObjectBuilder ConvertLwfBuilder(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.type, string.Empty) != VFExternalJsonType.game_object.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalGameObjectKey.object_type, string.Empty) != VFExternalGameObjectType.lwf.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var j = jsonDic.GetJsonDic(VFExternalGameObjectKey.lwf);
            var fileName =j.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(j);
            var isRepeat = GetBoolValue(jsonDic.GetString(VFExternalGameObjectKey.is_repeat, string.Empty));
            Action callback = null;
            VFJsonArray callbackProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.callback);
            if (callbackProcesses != null)
            {
                // The callback process is compiled once. Each call runs that same Action, reading
                // variables as they stand at that moment.
                var callbackProcess = ConvertDelegate(callbackProcesses);
                callback += () =>
                {
                if (callbackProcess.Process != null)
                {
                    callbackProcess.Process();
                }
                };
            }
            VFLwfBuilder builder = new VFLwfBuilder(null);
            SetCommonProperty(builder, jsonDic);
            builder.Lwf = new VFResourceLwf(fileName, localDirectory);
            builder.IsRepeat = isRepeat;
            builder.Callback = callback;
            return builder;
        }

        private static IVFGameObjectBuilder ConvertMovieBuilder(VFJsonDictionary jsonDic)
        {
            throw new VFUnsupportedException(VFExternalGameObjectType.movie.ToString());
        }

        private static IVFGameObjectBuilder ConvertPurchaseBuilder(VFJsonDictionary jsonDic)
        {
            throw new VFUnsupportedException(VFExternalGameObjectType.purchase.ToString());
        }

        private static IVFGameObjectBuilder ConvertWebViewBuilder(VFJsonDictionary jsonDic)
        {
            throw new VFUnsupportedException(VFExternalGameObjectType.web_view.ToString());
        }

        #endregion

        #region SetProperty

        /// <summary>
        /// Fills the fields every builder type shares. Name and depth are read directly; position,
        /// scale and rotation are set only when their arrays exist; children are converted
        /// recursively. Each hook array is compiled once into a dto. A hook runs its Process and,
        /// when it returns a value, converts the dto's ReturnValue afterwards, so a return set
        /// inside a control_if branch is also seen.
        /// </summary>
        private static void SetCommonProperty(AbstractVFGameObjectBuilder builder, VFJsonDictionary jsonDic)
        {
            builder.Name = jsonDic.GetString(VFExternalGameObjectKey.name, string.Empty);
            builder.Depth = jsonDic.GetInt(VFExternalGameObjectKey.depth, 0);
            var position = jsonDic.GetJsonArray(VFExternalGameObjectKey.position);
            if (position != null)
            {
                // Position arrays keep only their first two elements and always set z to 0.
                builder.Position = ConvertVFPosition(position);
            }
            var localPosition = jsonDic.GetJsonArray(VFExternalGameObjectKey.local_position);
            if (localPosition != null)
            {
                builder.LocalPosition = ConvertVFPosition(localPosition);
            }
            var localScale = jsonDic.GetJsonArray(VFExternalGameObjectKey.local_scale);
            if (localScale != null)
            {
                // Scale and rotation take up to three elements, so a one-element array leaves y
                // and z at 0.
                builder.LocalScale = ConvertVector3(localScale);
            }
            var localRotation = jsonDic.GetJsonArray(VFExternalGameObjectKey.local_rotation);
            if (localRotation != null)
            {
                builder.LocalEulerAngles = ConvertVector3(localRotation);
            }
            var animation = jsonDic.GetJsonDic(VFExternalGameObjectKey.animation);
            if (animation != null)
            {
                builder.Animation = ConvertAnimation(animation);
            }
            var childrenBuilders = jsonDic.GetJsonArray(VFExternalGameObjectKey.children);
            if (childrenBuilders != null)
            {
                // Children use the full object_type dispatch and recurse through SetCommonProperty
                // for each child.
                builder.Children.AddRange(ConvertGameObjectList(childrenBuilders));
            }
            VFJsonArray updateProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update);
            if (updateProcesses != null)
            {
                var process = ConvertDelegate(updateProcesses);
                // The compiled Action is captured at build time, so every update call runs the
                // same list and reads variables fresh each time.
                Action updateAction = process.Process;
                builder.Update += () =>
                {
                    if (updateAction != null)
                    {
                        updateAction();
                    }
                };
            }
            VFJsonArray afterDestroyProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.after_destroy);
            if (afterDestroyProcesses != null)
            {
                var process = ConvertDelegate(afterDestroyProcesses);
                Action afterDestroyAction = process.Process;
                builder.AfterDestroy += () =>
                {
                    if (afterDestroyAction != null)
                    {
                        afterDestroyAction();
                    }
                };
            }
            VFJsonArray isDestroyProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.is_destroy);
            if (isDestroyProcesses != null)
            {
                var isDestroy = ConvertDelegate(isDestroyProcesses);
                Action isDestroyAction = isDestroy.Process;
                // Runs the process, then converts ReturnValue with GetBoolValue. The returned text
                // may be a literal such as "true#bool" or a reference such as "$VAR(dead)#bool".
                builder.IsDestroy += () =>
                {
                    if (isDestroyAction != null)
                    {
                        isDestroyAction();
                    }
                    return GetBoolValue(isDestroy.ReturnValue);
                };
            }
            VFJsonArray updatePositionProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_position);
            if (updatePositionProcesses != null)
            {
                var updatePosition = ConvertDelegate(updatePositionProcesses);
                Action updatePositionAction = updatePosition.Process;
                builder.UpdatePosition += () =>
                {
                    if (updatePositionAction != null)
                    {
                        updatePositionAction();
                    }
                    // ReturnValue is parsed as JSON array text, for example "[10,20]". Each
                    // element is resolved through GetFloatValue, so elements may themselves be
                    // $VAR references; z is always 0.
                    return ConvertVFPosition(updatePosition.ReturnValue);
                };
            }
            VFJsonArray updateRotationProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_rotation);
            if (updateRotationProcesses != null)
            {
                // The local names are shared with the position hook, but this reads the
                // update_rotation list and returns Euler angles as a Vector3 parsed from its
                // ReturnValue.
                var updatePosition = ConvertDelegate(updateRotationProcesses);
                Action updatePositionAction = updatePosition.Process;
                builder.UpdateRotation += () =>
                {
                    if (updatePositionAction != null)
                    {
                        updatePositionAction();
                    }
                    return ConvertVector3(updatePosition.ReturnValue);
                };
            }
            VFJsonArray updateScaleProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_scale);
            if (updateScaleProcesses != null)
            {
                // Scale works like rotation: ReturnValue array text gives up to three components,
                // and missing ones are 0.
                var updateScale = ConvertDelegate(updateScaleProcesses);
                Action updateScaleAction = updateScale.Process;
                builder.UpdateScale += () =>
                {
                    if (updateScaleAction != null)
                    {
                        updateScaleAction();
                    }
                    return ConvertVector3(updateScale.ReturnValue);
                };
            }
            // create_callback is refused only after every other property, including the hooks, has
            // been compiled, so earlier format errors are reported first.
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.create_callback))
            {
                throw new VFUnsupportedException("create_callback");
            }
        }

        /// <summary>
        /// Each panel value is optional and is read as text through GetFloatValue. It therefore
        /// accepts a "300#float" literal or a "$VAR(w)#float" reference resolved once at build
        /// time. Absent keys leave the builder's own values.
        /// </summary>
        private static void SetPanelProperty(VFPanelBuilder builder, VFJsonDictionary jsonDic)
        {
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.width))
            {
                builder.Width = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.width, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.height))
            {
                builder.Height = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.height, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.softness_x))
            {
                builder.SoftnessX = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.softness_x, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.softness_y))
            {
                builder.SoftnessY = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.softness_y, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.offset_x))
            {
                builder.OffsetX = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.offset_x, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.offset_y))
            {
                builder.OffsetY = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.offset_y, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.center_x))
            {
                builder.CenterX = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.center_x, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.center_y))
            {
                builder.CenterY = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.center_y, string.Empty));
            }
        }

        /// <summary>
        /// Width, height and margins are ints here, unlike the panel's floats, and go through
        /// GetIntValue at build time.
        /// </summary>
        private static void SetScrollViewProperty(VFScrollViewBuilder builder, VFJsonDictionary jsonDic)
        {
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.width))
            {
                builder.Width = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.width, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.height))
            {
                builder.Height = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.height, string.Empty));
            }
            // Softness and offset are assigned even when their keys are absent, unlike the
            // optional width and margins.
            float softnessX = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.softness_x, string.Empty));
            float softnessY = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.softness_y, string.Empty));
            builder.Softness = new Vector2(softnessX, softnessY);
            float offsetX = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.offset_x, string.Empty));
            float offsetY = GetFloatValue(jsonDic.GetString(VFExternalGameObjectKey.offset_y, string.Empty));
            builder.Offset = new Vector2(offsetX, offsetY);
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.margin_top))
            {
                builder.MarginTop = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.margin_top, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.margin_bottom))
            {
                builder.MarginBottom = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.margin_bottom, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.margin_left))
            {
                builder.MarginLeft = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.margin_left, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.margin_right))
            {
                builder.MarginRight = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.margin_right, string.Empty));
            }
            // Movement and drag_effect accept only the listed enum names, matched
            // case-sensitively. Any other string throws, while an absent key keeps the builder's
            // value.
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.movement))
            {
                string movement = jsonDic.GetString(VFExternalGameObjectKey.movement, string.Empty);
                if (movement == "Vertical")
                {
                    builder.Movement = UIScrollView.Movement.Vertical;
                }
                else if (movement == "Horizontal")
                {
                    builder.Movement = UIScrollView.Movement.Horizontal;
                }
                else if (movement == "Unrestricted")
                {
                    builder.Movement = UIScrollView.Movement.Unrestricted;
                }
                else
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.drag_effect))
            {
                string dragEffect = jsonDic.GetString(VFExternalGameObjectKey.drag_effect, string.Empty);
                if (dragEffect == "MomentumAndSpring")
                {
                    builder.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
                }
                else if (dragEffect == "Momentum")
                {
                    builder.DragEffect = UIScrollView.DragEffect.Momentum;
                }
                else if (dragEffect == "None")
                {
                    builder.DragEffect = UIScrollView.DragEffect.None;
                }
                else
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            VFJsonArray updateOffsetProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_offset);
            if (updateOffsetProcesses != null)
            {
                var updateOffset = ConvertDelegate(updateOffsetProcesses);
                Action updateOffsetAction = updateOffset.Process;
                builder.UpdateOffset += () =>
                {
                    if (updateOffsetAction != null)
                    {
                        updateOffsetAction();
                    }
                    // Unlike the position hooks, ReturnValue is first resolved through
                    // GetStringValue, so it may name a variable that holds the array text. The
                    // parsed Vector3 is then cast to Vector2, which drops z.
                    return (Vector2)ConvertVector3(GetStringValue(updateOffset.ReturnValue));
                };
            }
        }

        /// <summary>
        /// Applies the settings shared by images and buttons: resources, tint, size, box collider,
        /// flick settings, and the hooks that return texture, sprite, visibility or alpha, plus
        /// flick and pinch handlers.
        /// </summary>
        private static void SetImageProperty(VFGameObjectBuilder builder, VFJsonDictionary jsonDic)
        {
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.texture))
            {
                builder.Texture = ConvertTexture(jsonDic.GetJsonDic(VFExternalGameObjectKey.texture));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.sprite))
            {
                builder.Sprite = ConvertSprite(jsonDic.GetJsonDic(VFExternalGameObjectKey.sprite));
            }
            // Always assigned. An absent change_color is passed on as empty text with white as the
            // fallback argument.
            builder.ChangeColor = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.change_color, string.Empty), Color.white);
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.width))
            {
                // Width, height and alpha use the dictionary's own GetInt and GetFloat. Unlike
                // panel and label sizes, they are not resolved as variable references.
                builder.Width = jsonDic.GetInt(VFExternalGameObjectKey.width, 0);
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.height))
            {
                builder.Height = jsonDic.GetInt(VFExternalGameObjectKey.height, 0);
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.alpha))
            {
                builder.Alpha = jsonDic.GetFloat(VFExternalGameObjectKey.alpha, 0);
            }
            // has_box_collider and flick_threshold are applied only when non-empty, and are then
            // resolved through the variable helpers.
            var hasBoxCollider = jsonDic.GetString(VFExternalGameObjectKey.has_box_collider, string.Empty);
            if (!string.IsNullOrEmpty(hasBoxCollider))
            {
                builder.HasBoxCollider = GetBoolValue(hasBoxCollider);
            }
            var flickThreshold = jsonDic.GetString(VFExternalGameObjectKey.flick_threshold, string.Empty);
            if (!string.IsNullOrEmpty(flickThreshold))
            {
                builder.FlickThreshold = GetFloatValue(flickThreshold);
            }
            // The sprite type is compared with the NGUI enum names. Anything else, including an
            // absent key, becomes Simple instead of throwing.
            string spriteType = jsonDic.GetString(VFExternalGameObjectKey.sprite_type, string.Empty);
            if (spriteType == UIBasicSprite.Type.Tiled.ToString())
            {
                builder.SpriteType = UIBasicSprite.Type.Tiled;
            }
            else if (spriteType == UIBasicSprite.Type.Sliced.ToString())
            {
                builder.SpriteType = UIBasicSprite.Type.Sliced;
            }
            else if (spriteType == UIBasicSprite.Type.Filled.ToString())
            {
                builder.SpriteType = UIBasicSprite.Type.Filled;
            }
            else
            {
                builder.SpriteType = UIBasicSprite.Type.Simple;
            }
            // Flick type names must match exactly or analysis fails. An absent key leaves the
            // builder's default.
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.flick_type))
            {
                string flickType = jsonDic.GetString(VFExternalGameObjectKey.flick_type, string.Empty);
                if (flickType == "LeftRight")
                {
                    builder.FlickType = VFFlickType.LeftRight;
                }
                else if (flickType == "TopBottom")
                {
                    builder.FlickType = VFFlickType.TopBottom;
                }
                else if (flickType == "FourWay")
                {
                    builder.FlickType = VFFlickType.FourWay;
                }
                else if (flickType == "EightWay")
                {
                    builder.FlickType = VFFlickType.EightWay;
                }
                else
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            VFJsonArray updateTextureProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_texture);
            if (updateTextureProcesses != null)
            {
                var updateTexture = ConvertDelegate(updateTextureProcesses);
                Action updateTextureAction = updateTexture.Process;
                builder.UpdateTexture += () =>
                {
                    if (updateTextureAction != null)
                    {
                        updateTextureAction();
                    }
                    // ReturnValue must be JSON object text that describes a texture resource.
                    // ConvertTexture re-checks its type and resource_type on every call, so a
                    // mismatch throws from inside the hook.
                    return ConvertTexture(new VFJsonDictionary(updateTexture.ReturnValue));
                };
            }
            VFJsonArray updateSpriteProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_sprite);
            if (updateSpriteProcesses != null)
            {
                var updateSprite = ConvertDelegate(updateSpriteProcesses);
                Action updateSpriteAction = updateSprite.Process;
                builder.UpdateSprite += () =>
                {
                    if (updateSpriteAction != null)
                    {
                        updateSpriteAction();
                    }
                    // Works like the texture hook, but the object text must describe a sprite with
                    // its nested atlas.
                    return ConvertSprite(new VFJsonDictionary(updateSprite.ReturnValue));
                };
            }
            VFJsonArray isVisibleProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.is_visible);
            if (isVisibleProcesses != null)
            {
                var isVisible = ConvertDelegate(isVisibleProcesses);
                Action isVisibleAction = isVisible.Process;
                builder.IsVisible += () =>
                {
                    if (isVisibleAction != null)
                    {
                        isVisibleAction();
                    }
                    // Visibility is polled like is_destroy: the list runs, and then ReturnValue is
                    // read as a bool.
                    return GetBoolValue(isVisible.ReturnValue);
                };
            }
            VFJsonArray updateAlphaProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_alpha);
            if (updateAlphaProcesses != null)
            {
                var updateAlpha = ConvertDelegate(updateAlphaProcesses);
                Action updateAlphaAction = updateAlpha.Process;
                builder.UpdateAlpha += () =>
                {
                    if (updateAlphaAction != null)
                    {
                        updateAlphaAction();
                    }
                    // ReturnValue is resolved through GetFloatValue, so it can be a suffixed float
                    // literal or a variable reference.
                    return GetFloatValue(updateAlpha.ReturnValue);
                };
            }
            VFJsonArray onFlickProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.on_flick);
            if (onFlickProcesses != null)
            {
                var onFlick = new VFExternalProcessDto();
                // One dto is kept per image and reused. Each flick sets Args to the direction's
                // ToString text, recompiles the on_flick list with that dto so $ARG(0) in assign
                // and if processes reads it, and then runs the list. The list is reparsed on every
                // flick.
                builder.OnFlick += direction =>
                {
                    onFlick.Args = new string[]{direction.ToString()};
                    // ConvertDelegate returns the same dto it was given, so this reassignment
                    // keeps the Args just set and replaces only Process.
                    onFlick = ConvertDelegate(onFlickProcesses, onFlick);
                    if (onFlick.Process != null)
                    {
                        onFlick.Process();
                    }
                };
            }
            VFJsonArray onPinchProcesses = jsonDic.GetJsonArray(VFExternalGameObjectKey.on_pinch);
            if (onPinchProcesses != null)
            {
                var onPinch = new VFExternalProcessDto();
                // Pinch works like flick, with the pinch difference passed as its ToString text in
                // Args[0].
                builder.OnPinch += diff =>
                {
                    onPinch.Args = new string[]{diff.ToString()};
                    onPinch = ConvertDelegate(onPinchProcesses, onPinch);
                    if (onPinch.Process != null)
                    {
                        onPinch.Process();
                    }
                };
            }
            // on_drag is refused only after every other image setting and hook has been read.
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.on_drag))
            {
                throw new VFUnsupportedException("on_drag");
            }
        }
            
        /// <summary>
        /// Reads the click sound and four state colours, each with its own fallback when the key is
        /// absent: white for normal, and gray for hover, pressed and disabled.
        /// </summary>
        private static void SetButtonProperty(VFButtonBuilder builder, VFJsonDictionary jsonDic)
        {
            // ConvertSE returns null when the se entry is missing, so a button may have no sound.
            builder.SE = ConvertSE(jsonDic.GetJsonDic(VFExternalGameObjectKey.se));
            builder.Normal = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.normal, string.Empty), Color.white);
            builder.Hover = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.hover, string.Empty), Color.gray);
            builder.Pressed = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.pressed, string.Empty), Color.gray);
            builder.Disabled = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.disabled, string.Empty), Color.gray);
            VFJsonArray onClick = jsonDic.GetJsonArray(VFExternalGameObjectKey.on_click);
            if (onClick != null)
            {
                var onClickProcess = ConvertDelegate(onClick);
                builder.OnClick += () =>
                {
                    if (onClickProcess.Process != null)
                    {
                        onClickProcess.Process();
                    }
                };
            }
            VFJsonArray isEnabled = jsonDic.GetJsonArray(VFExternalGameObjectKey.is_enabled);
            if (isEnabled != null)
            {
                var isEnabledProcess = ConvertDelegate(isEnabled);
                // is_enabled is polled like is_destroy: the compiled list runs, and then its
                // ReturnValue is read as a bool.
                builder.IsEnabled += () =>
                {
                    if (isEnabledProcess.Process != null)
                    {
                        isEnabledProcess.Process();
                    }
                    return GetBoolValue(isEnabledProcess.ReturnValue);
                };
            }
        }

        /// <summary>
        /// Width and height are optional, but font size, max lines, spacing and characters per
        /// second are always assigned. All of them go through GetIntValue, so they may be literals
        /// such as "24#int" or references resolved once at build time.
        /// </summary>
        private static void SetLabelProperty(VFLabelBuilder builder, VFJsonDictionary jsonDic)
        {
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.width))
            {
                builder.Width = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.width, string.Empty));
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.height))
            {
                builder.Height = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.height, string.Empty));
            }
            // The message goes through GetStringValue, so a literal loses everything from its last
            // '#': "Score #1" becomes "Score ".
            builder.Message = new VFMessage(GetStringValue(jsonDic.GetString(VFExternalGameObjectKey.message, string.Empty)));
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.font))
            {
                builder.Font =  ConvertFont(jsonDic.GetJsonDic(VFExternalGameObjectKey.font));
            }
            builder.FontSize = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.font_size, string.Empty));
            builder.FontColor = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.font_color, string.Empty), Color.black);
            builder.EffectColor = VFStringUtil.HexToColor(jsonDic.GetString(VFExternalGameObjectKey.effect_color, string.Empty), Color.white);
            builder.MaxLine = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.max_line, string.Empty));
            builder.SpacingX = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.spacing_x, string.Empty));
            builder.SpacingY = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.spacing_y, string.Empty));
            builder.CharactersPerSecond = GetIntValue(jsonDic.GetString(VFExternalGameObjectKey.character_per_second, string.Empty));
            // Style, effect, overflow and alignment each accept only the listed names and throw on
            // any other text; absent keys keep the builder's values.
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.style))
            {
                string style = jsonDic.GetString(VFExternalGameObjectKey.style, string.Empty);
                if (style == "Bold")
                {
                    builder.Style = FontStyle.Bold;
                }
                else if (style == "Italic")
                {
                    builder.Style = FontStyle.Italic;
                }
                else if (style == "BoldAndItalic")
                {
                    builder.Style = FontStyle.BoldAndItalic;
                }
                else if (style == "Normal")
                {
                    builder.Style = FontStyle.Normal;
                }
                else 
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.effect))
            {
                string effect = jsonDic.GetString(VFExternalGameObjectKey.effect, string.Empty);
                if (effect == "Outline")
                {
                    builder.Effect = UILabel.Effect.Outline;
                }
                else if (effect == "Shadow")
                {
                    builder.Effect = UILabel.Effect.Shadow;
                }
                else if (effect == "OutlineCircle")
                {
                    // The JSON name OutlineCircle maps to NGUI's Outline8 effect. The other effect
                    // names match the enum members directly.
                    builder.Effect = UILabel.Effect.Outline8;
                }
                else if (effect == "None")
                {
                    builder.Effect = UILabel.Effect.None;
                }
                else 
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.overflow))
            {
                string overflow = jsonDic.GetString(VFExternalGameObjectKey.overflow, string.Empty);
                if (overflow == "ClampContent")
                {
                    builder.Overflow = UILabel.Overflow.ClampContent;
                }
                else if (overflow == "ResizeFreely")
                {
                    builder.Overflow = UILabel.Overflow.ResizeFreely;
                }
                else if (overflow == "ResizeHeight")
                {
                    builder.Overflow = UILabel.Overflow.ResizeHeight;
                }
                else if (overflow == "ShrinkContent")
                {
                    builder.Overflow = UILabel.Overflow.ShrinkContent;
                }
                else 
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            if (jsonDic.ContainsKey(VFExternalGameObjectKey.alignment))
            {
                string alignment = jsonDic.GetString(VFExternalGameObjectKey.alignment, string.Empty);
                if (alignment == "Automatic")
                {
                    builder.Alignment = NGUIText.Alignment.Automatic;
                }
                else if (alignment == "Justified")
                {
                    builder.Alignment = NGUIText.Alignment.Justified;
                }
                else if (alignment == "Left")
                {
                    builder.Alignment = NGUIText.Alignment.Left;
                }
                else if (alignment == "Right")
                {
                    builder.Alignment = NGUIText.Alignment.Right;
                }
                else if (alignment == "Center")
                {
                    builder.Alignment = NGUIText.Alignment.Center;
                }
                else 
                {
                    throw new VFJsonAnalyzeException(jsonDic);
                }
            }
            // The finished handler runs a list compiled once at build time.
            VFJsonArray onFinished = jsonDic.GetJsonArray(VFExternalGameObjectKey.on_finished);
            if (onFinished != null)
            {
                var onFinishedProcess = ConvertDelegate(onFinished);
                Action onFinishedAction = onFinishedProcess.Process;
                builder.OnFinished += () =>
                {
                    if (onFinishedAction != null)
                    {
                        onFinishedAction();
                    }
                };
            }
            VFJsonArray updateText = jsonDic.GetJsonArray(VFExternalGameObjectKey.update_text);
            if (updateText != null)
            {
                var updateTextProcess = ConvertDelegate(updateText);
                Action updateTextAction = updateTextProcess.Process;
                builder.UpdateText += () =>
                {
                    if (updateTextAction != null)
                    {
                        updateTextAction();
                    }
                    // A new VFMessage is built on each call from ReturnValue resolved through
                    // GetStringValue, so it may be a literal or a variable reference.
                    return new VFMessage(GetStringValue(updateTextProcess.ReturnValue));
                };
            }
        }

        private static void SetInputProperty(VFInputBuilder builder, VFJsonDictionary jsonDic)
        {
            throw new VFUnsupportedException(VFExternalGameObjectType.input.ToString());
        }

        private static void SetPrefabProperty(VFPrefabBuilder builder, VFJsonDictionary jsonDic)
        {
            throw new VFUnsupportedException(VFExternalGameObjectType.prefab.ToString());
        }

        #endregion

        #endregion

        #region Resource

        /// <summary>
        /// Each resource converter follows one pattern. Null passes through as null, the type must
        /// be resource, and resource_type must match the expected kind. Then file_name and the
        /// directory from ConvertLocalDirectory build the handle with a null third argument.
        /// </summary>
        private static IVFResourceAtlas ConvertAtlas(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.atlas.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            string fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFAtlas(fileName, localDirectory, null);
        }

        /// <summary>
        /// Textures follow the shared resource pattern. This method is also called from the
        /// update_texture hook, so its checks run again at that time.
        /// </summary>
        private static IVFTexture ConvertTexture(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.texture.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFTexture(fileName, localDirectory, null);
        }

        /// <summary>
        /// Sound effects follow the shared pattern with resource_type se.
        /// </summary>
        private static IVFResourceSE ConvertSE(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.se.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFSE(fileName, localDirectory, null);
        }

        /// <summary>
        /// Fonts follow the shared pattern with resource_type font.
        /// </summary>
        private static IVFResourceFont ConvertFont(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.font.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            string fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFFont(fileName, localDirectory, null);
        }

        /// <summary>
        /// Animations follow the shared pattern with resource_type animation.
        /// </summary>
        private static IVFResourceAnimation ConvertAnimation(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.animation.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFAnimation(fileName, localDirectory, null);
        }

        /// <summary>
        /// Accepts only resource_type other. load_scene uses it for a scene file read from disk.
        /// </summary>
        private static IVFResource ConvertOtherResource(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.other.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var fileName = jsonDic.GetString(VFExternalResourceKey.file_name, string.Empty);
            var localDirectory = ConvertLocalDirectory(jsonDic);
            return new VFResource(fileName, localDirectory, null);
        }

        /// <summary>
        /// A sprite names an entry inside an atlas. It reads name and converts the nested atlas
        /// entry, which gives a null atlas when the key is absent.
        /// </summary>
        private static IVFSprite ConvertSprite(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalResourceKey.type, string.Empty) != VFExternalJsonType.resource.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            if (jsonDic.GetString(VFExternalResourceKey.resource_type, string.Empty) != VFExternalResourceType.sprite.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var name = jsonDic.GetString(VFExternalResourceKey.name, string.Empty);
            var atlas = ConvertAtlas(jsonDic.GetJsonDic(VFExternalResourceKey.atlas));
            return new VFSprite(atlas, name);
        }

		#endregion

		#region Cgi

		/// <summary>
		/// Request parameters are resolved here, at conversion. Each value's ToString text goes
		/// through GetObjectValue, so "$VAR(id)" is replaced by the variable's value at that
		/// moment, and a literal keeps only the text before its last '#'. The server path text is
		/// passed to VFServerDirectory as is.
		/// </summary>
		private static IVFCgi ConvertCgi(VFJsonDictionary jsonDic)
        {
            if (jsonDic == null)
            {
                return null;
            }
            if (jsonDic.GetString(VFExternalCgiKey.type, string.Empty) != VFExternalJsonType.cgi.ToString())
            {
                throw new VFJsonAnalyzeException(jsonDic);
            }
            var cgiName = jsonDic.GetString(VFExternalCgiKey.cgi_name, string.Empty);
            var serverDirectory = new VFServerDirectory(jsonDic.GetString(VFExternalCgiKey.server_directory_path, string.Empty));
            VFJsonDictionary paramDic = jsonDic.GetJsonDic(VFExternalCgiKey.param_dic);
            foreach (var i in paramDic)
            {
                paramDic[i.Key] = GetObjectValue(i.Value.ToString());
            }
            return new VFExternalCgi(cgiName, serverDirectory, paramDic);
        }

        #endregion

        #region Other

        /// <summary>
        /// Converts every element with the full game-object dispatch. A null array gives null, and
        /// a null element becomes a null entry in the list.
        /// </summary>
        private static IList<IVFGameObjectBuilder> ConvertGameObjectList(VFJsonArray jsonArray)
        {
            if (jsonArray == null)
            {
                return null;
            }
            var list = new List<IVFGameObjectBuilder>();
            for (var i = 0; i < jsonArray.Count; i++)
            {
                list.Add(ConvertGameObjectBuilder(jsonArray.GetJsonDic(i)));
            }
            return list;
        }

        private static Action<VFJsonArray> ConvertDaoCallback()
        {
            return json =>
            {
                var delegateProcess = ConvertDelegate(json);
                if (delegateProcess.Process != null)
                {
                    delegateProcess.Process();
                }
                return;
            };
        }

        /// <summary>
        /// Maps root to a base directory. Persistent and Temporary select the download directories,
        /// while Resources, a missing root or any other value select the resource root. The path
        /// value then names a directory under that base.
        /// </summary>
        private static IVFLocalDirectory ConvertLocalDirectory(VFJsonDictionary jsonDic)
        {
            string root = jsonDic.GetString("root", string.Empty);
            string path = jsonDic.GetString("path", string.Empty);
            switch (root)
            {
                case "Persistent":
                    return path == null ?
                        VFDownloadDirectory.Persistent : new VFDownloadDirectory(VFDownloadDirectory.Persistent, path);
                case "Temporary":
                    return path == null ?
                        VFDownloadDirectory.Temporary : new VFDownloadDirectory(VFDownloadDirectory.Temporary, path);
                case "Resources":
                default:
                    return path == null ?
                        VFResourceDirectory.Root : new VFResourceDirectory(VFResourceDirectory.Root, path);
            }
        }

        /// <summary>
        /// Parses ReturnValue text as a JSON array and fills x, y and z in the same way as the
        /// array overload.
        /// </summary>
        private static Vector3 ConvertVector3(string str)
        {
            var v = new VFJsonArray(str);
            if (v == null)
            {
                return Vector3.zero;
            }
            float x = v.Count > 0 ? GetFloatValue(v.GetString(0, string.Empty)) : 0;
            float y = v.Count > 1 ? GetFloatValue(v.GetString(1, string.Empty)) : 0;
            float z = v.Count > 2 ? GetFloatValue(v.GetString(2, string.Empty)) : 0;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Each present element is resolved through GetFloatValue, so elements may be literals or
        /// variable references. Missing elements, and a null array, give 0.
        /// </summary>
        private static Vector3 ConvertVector3(VFJsonArray v)
        {
            if (v == null)
            {
                return Vector3.zero;
            }
            float x = v.Count > 0 ? GetFloatValue(v.GetString(0, string.Empty)) : 0;
            float y = v.Count > 1 ? GetFloatValue(v.GetString(1, string.Empty)) : 0;
            float z = v.Count > 2 ? GetFloatValue(v.GetString(2, string.Empty)) : 0;
            return new Vector3(x, y, z);
        }

        /// <summary>
        /// Parses ReturnValue text as a JSON array and keeps its first two elements as x and y,
        /// with z fixed at 0.
        /// </summary>
        private static VFPosition ConvertVFPosition(string str)
        {
            var v = new VFJsonArray(str);
            return new VFPosition(GetFloatValue(v.GetString(0, string.Empty)), GetFloatValue(v.GetString(1, string.Empty)), 0);
        }

        /// <summary>
        /// Used for the position and local_position arrays. SetCommonProperty checks that the array
        /// is non-null before calling.
        /// </summary>
        private static VFPosition ConvertVFPosition(VFJsonArray array)
        {
            return new VFPosition(GetFloatValue(array.GetString(0, string.Empty)), GetFloatValue(array.GetString(1, string.Empty)), 0);
        }

        /// <summary>
        /// Returns the stored object as it is rather than a typed conversion. Assign and CGI
        /// parameters use it to keep whatever type the source holds.
        /// </summary>
        private static object GetObjectValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic[key];
        }

        /// <summary>
        /// Each typed getter follows one pattern. The key is the parenthesised name,
        /// GetVariableDictionary picks the source, and the dictionary's typed getter converts the
        /// value, with empty text, 0 or false as the default for a missing key.
        /// </summary>
        private static string GetStringValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic.GetString(key, string.Empty);
        }

        private static int GetIntValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic.GetInt(key, 0);
        }

        private static float GetFloatValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic.GetFloat(key, 0f);
        }

        private static long GetLongValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic.GetLong(key, 0L);
        }

        private static bool GetBoolValue(string str, VFExternalProcessDto dto = null)
        {
            string key = TrimParenthesis(str);
            VFJsonDictionary dic = GetVariableDictionary(str, dto);
            return dic.GetBool(key, false);
        }

        /// <summary>
        /// Chooses the dictionary a value is read from by its prefix. $VAR and $PREF return the
        /// shared stores themselves, while $ARG, $DELTA_TIME and literals return a new one-entry
        /// dictionary keyed by the same trimmed text the caller will look up. Prefix tests use
        /// StartsWith, so anything beginning with "$VAR" reads Variables.
        /// </summary>
        private static VFJsonDictionary GetVariableDictionary(string str, VFExternalProcessDto dto = null)
        {
            if (str.StartsWith("$VAR"))
            {
                return VFExternalVariableManager.Variables;
            }
            if (str.StartsWith("$PREF"))
            {
                return VFExternalPreference.Prefs;
            }
            // $ARG(n) reads element n of dto.Args, where n is the parenthesised text resolved as a
            // literal int, so "$ARG(0)" inside an on_flick list gives the direction text. Without
            // a dto or Args the entry is 0. An index past the end of Args throws
            // IndexOutOfRangeException.
            if (str.StartsWith("$ARG"))
            {
                if (dto != null && dto.Args != null)
                {
                    var dic = new VFJsonDictionary();
                    dic.Add(TrimParenthesis(str), dto.Args[GetIntValue(TrimParenthesis(str))]);
                    return dic;
                }
                else
                {
                    var dic = new VFJsonDictionary();
                    dic.Add(TrimParenthesis(str), 0);
                    return dic;
                }
            }
            // Supplies Time.deltaTime as read at the moment of resolution, so inside update hooks
            // it reflects the current frame.
            if (str.StartsWith("$DELTA_TIME"))
            {
                var dic = new VFJsonDictionary();
                dic.Add(TrimParenthesis(str), Time.deltaTime);
                return dic;
            }
            // Anything else is a literal. The text before the last '#' is stored under the trimmed
            // key, so "12.5#float" yields "12.5" and "abc" stays "abc", and the typed getter then
            // converts that text.
            string n = null;
            if (str.Contains("#"))
            {
                n = str.Substring(0, str.LastIndexOf("#"));
            }
            else
            {
                n = str;
            }
            var dic2 = new VFJsonDictionary();
            dic2.Add(TrimParenthesis(str), n);
            return dic2;
        }

        /// <summary>
        /// Only $VAR and $PREF targets are written, under the parenthesised key. "$VAR(hp)#int"
        /// stores under "hp" because the suffix lies outside the parentheses. Any other target text
        /// is ignored without error.
        /// </summary>
        private static void SetValue(string target, object value)
        {
            string key = TrimParenthesis(target);
            if (target.StartsWith("$VAR"))
            {
                VFExternalVariableManager.Variables[key] = value;
            }
            if (target.StartsWith("$PREF"))
            {
                VFExternalPreference.Prefs[key] = value;
            }
        }

        /// <summary>
        /// Returns the trimmed text between the first '(' and the last ')', so "$VAR( score )#int"
        /// gives "score". When '(' is missing, IndexOf gives -1, the start becomes 0, and the text
        /// before the last ')' is returned. When there is no ')' or nothing lies between the two,
        /// the input comes back unchanged.
        /// </summary>
        private static string TrimParenthesis(string str)
        {
            int startIndex = str.IndexOf('(') + 1;
            int lastIndex = str.LastIndexOf(')');
            if (0 <= startIndex && startIndex < lastIndex)
            {
                return str.Substring(startIndex, lastIndex - startIndex).Trim();
            }
            return str;
        }

        #endregion
    }
}
