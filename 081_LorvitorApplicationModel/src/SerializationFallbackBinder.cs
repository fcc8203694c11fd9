/*
 * Resolves type names during deserialization and then restricts the result to an allow-list.
 * BindToType loops: each pass tries the assemblies registered with AddAssembly, then the standard
 * assembly-qualified lookup. If both fail, it rewrites one namespace root or generic list name
 * onto the application's own namespaces and retries. When no rewrite applies, it falls back to a
 * static name-to-type map and then to the assembly found by simple name. Every resolved type
 * passes through Allowed, which throws SerializationException for types outside the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
	public class SerializationFallbackBinder : SerializationBinder
	{
		/// <summary>
		/// Shared by all instances and consulted only after every lookup and rewrite in BindToType
		/// has failed for the final type name.
		/// </summary>
		private static BindingMapper _bindingMapper;
		/// <summary>
		/// Searched in insertion order, and the first match wins. IsAllowed also accepts any type
		/// from these assemblies, so AddAssembly must run before deserializing.
		/// </summary>
		private List<Assembly> _assemblies;

		static SerializationFallbackBinder()
		{
			_bindingMapper = new BindingMapper();
			_bindingMapper["Lorvitor.ApplicationModel.WholeRecordingPeriod"] = typeof(RecordingPeriod);
		}

		public SerializationFallbackBinder()
		{
			_assemblies = new List<Assembly>();
		}

		public void AddAssembly(Assembly assembly)
		{
			_assemblies.Add(assembly);
		}

		/// <summary>
		/// With throwOnError false a miss gives null; with ignoreCase true, names that differ only
		/// in case still match.
		/// </summary>
		private Type TryBindToType(Assembly assembly, string typeName)
		{
			return assembly.GetType(typeName, false, true);
		}

		public override Type BindToType(string assemblyName, string typeName)
		{

			Type result = null;

			while (true)
			{
				result = null;

				// first, look in our plugin assemblies
				foreach (Assembly asm in _assemblies)
				{
					result = TryBindToType(asm, typeName);
					if (result != null) break;
				}

				// Second, try the default behaviour
				if (result == null)
				{
					// Example: type A.B in assembly Lib is looked up as "A.B, Lib".
					var typeToLoad = typeName + ", " + assemblyName;

					try
					{
						// GetType can still throw FileLoadException with throwOnError false; that
						// case counts as a miss so the rewrites below still run.
						result = Type.GetType(typeToLoad, false, true);
					}
					catch (System.IO.FileLoadException)
					{
						result = null;
					}
				}

				// third, try BraneRix fallback
				if (result == null)
				{
					// Each rewrite changes one root and restarts the pass, so the new name gets
					// the full lookup again. The replaced text is gone afterwards, so the same
					// rewrite does not repeat.
					if (assemblyName.StartsWith("BraneRix.UI.ComponentModel"))
					{
						assemblyName = assemblyName.Replace("BraneRix.UI.ComponentModel", "Lorvitor.ApplicationModel");
						continue;
					}

					if (typeName.Contains("BraneRix.UI.ComponentModel"))
					{
						typeName = typeName.Replace("BraneRix.UI.ComponentModel", "Lorvitor.ApplicationModel");
						continue;
					}

					if (assemblyName.StartsWith("BraneRix.ComponentModel"))
					{
						assemblyName = assemblyName.Replace("BraneRix.ComponentModel", "Lorvitor.ComponentModel");
						continue;
					}

					if (typeName.Contains("BraneRix.ComponentModel") && !assemblyName.Contains("BraneRix.ApplicationModel"))
					{
						if (typeName.Contains("BraneRix.ApplicationModel"))
						{
							typeName = typeName.Replace("BraneRix.ComponentModel", "Lorvitor.ApplicationModel");
							typeName = typeName.Replace("BraneRix.ApplicationModel", "Lorvitor.ApplicationModel");
							continue;
						}

						typeName = typeName.Replace("BraneRix.ComponentModel", "Lorvitor.ComponentModel");
						continue;
					}

					// No continue here: the rewritten assembly name carries on into the checks
					// below and into the final lookup by simple name.
					if (assemblyName.Contains("BraneRix.ApplicationModel"))
					{
						assemblyName = assemblyName.Replace("BraneRix.ApplicationModel", "Lorvitor.ApplicationModel");
					}
					if (typeName.Contains("BraneRix.ComponentModel"))
					{
						typeName = typeName.Replace("BraneRix.ComponentModel", "Lorvitor.ApplicationModel");
						continue;
					}
				}

				if (result == null)
				{
					// Generic list names embed the element's assembly-qualified name, so the whole
					// string is replaced with a fixed list of the application's element type.
					if (typeName.Contains("System.Collections.Generic.List`1[[") && typeName.Contains("BraneRix.ComponentModel.SheetModel"))
					{
						typeName = "System.Collections.Generic.List`1[[Lorvitor.ApplicationModel.SheetModel, Lorvitor.ApplicationModel]]";
						continue;
					}

					// Example: "X.ComponentModel.Interval" becomes "X.ComponentModel.UI.Interval",
					// which no longer matches this check.
					if(typeName.Contains ( "ComponentModel.Interval" ))
					{
						typeName = typeName.Replace("ComponentModel.Interval", "ComponentModel.UI.Interval");
						continue;
					}

					if (typeName.Contains ( "ComponentModel.Pair" ))
					{
						typeName = typeName.Replace ( "ComponentModel.Pair", "ComponentModel.UI.Pair" );
						continue;
					}

					if (typeName.Contains("System.Collections.Generic.List`1[[") && typeName.Contains("BraneRix.ApplicationModel.SheetModel"))
					{
						typeName = "System.Collections.Generic.List`1[[Lorvitor.ApplicationModel.SheetModel, Lorvitor.ApplicationModel]]";
						continue;
					}
					
					if (typeName.Contains("System.Collections.Generic.List`1[[") && typeName.Contains("BraneRix.UI.Core.SheetViewModel"))
					{
						typeName = "System.Collections.Generic.List`1[[Lorvitor.ApplicationModel.SheetModels.SignalViews.SheetViewModel, Lorvitor.ApplicationModel]]";
						continue;
					}

					if (typeName.Contains("System.Collections.Generic.List`1[[") && typeName.Contains("BraneRix.SignalSheets.Model.ToolViewModel"))
					{
						typeName = "System.Collections.Generic.List`1[[Lorvitor.ApplicationModel.SheetModels.SignalViews.ToolViewModel, Lorvitor.ApplicationModel]]";
						continue;
					}
				}

				if (result != null)
				{
					// A found type that fails the allow-list throws here; no further rewrites are
					// tried.
					return Allowed(result, typeName);
				}

				// now handle some one-off BraneRix to Lorvitor changes:
				if (typeName == "BraneRix.UI.Reporting.ReportModel")
				{
					typeName = "BraneRix.ReportingSheets.ReportModel";
				}
				else if (typeName == "BraneRix.UI.Core.WorkspaceSheetsModel")
				{
					typeName = "Lorvitor.ApplicationModel.WorkspaceSheetsModel";
				}
				else if (typeName == "BraneRix.UI.Core.SheetViewModel")
				{
					typeName = "Lorvitor.ApplicationModel.SheetModels.SignalViews.SheetViewModel";
				}
				else if (typeName == "BraneRix.SignalSheets.Model.Signal3DView")
				{
					typeName = "Lorvitor.ApplicationModel.SheetModels.SignalViews.Signal3DView";
				}
				else if (typeName == "BraneRix.SignalSheets.Model.SignalView")
				{
					typeName = "Lorvitor.ApplicationModel.SheetModels.SignalViews.SignalView";
				}
				else if (typeName == "BraneRix.SignalSheets.Model.ToolViewModel")
				{
					typeName = "Lorvitor.ApplicationModel.SheetModels.SignalViews.ToolViewModel";
				}
				else
				{
					// No rule applies to this name, so the loop ends and the map and simple-name
					// lookups are tried.
					break;
				}
			}

			// finally, try our hash table, then the assembly by its simple name, as the formatter would
			result = _bindingMapper[typeName] ?? Assembly.LoadWithPartialName(new AssemblyName(assemblyName).Name)?.GetType(typeName);
			if (result == null)
			{
				throw new SerializationException("Type " + typeName + " is not found.");
			}
			return Allowed(result, typeName);
		}

		/// <summary>
		/// Lets through only the types that the workspace and template blobs hold: those of the added
		/// assemblies, enums, the framework's primitives, value types and generic collections, and the
		/// templates' thumbnail bitmaps.
		/// </summary>
		private Type Allowed(Type type, string typeName)
		{
			if (!IsAllowed(type))
			{
				throw new SerializationException("Type " + typeName + " is not allowed.");
			}
			return type;
		}

		private bool IsAllowed(Type type)
		{
			// Arrays are judged by their element type: Foo[] is allowed exactly when Foo is.
			if (type.IsArray) return IsAllowed(type.GetElementType());
			// Every generic argument must pass before the generic type itself is checked. Example:
			// List<int> passes, Dictionary<string, Foo> passes only if Foo's assembly was added,
			// and Nullable<int> passes as a System value type.
			if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
			var ns = type.Namespace ?? string.Empty;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(object)
				   || type == typeof(System.Drawing.Bitmap)
				   || ((ns == "System" || ns == "System.Drawing") && type.IsValueType)
				   || ns == "System.Collections.Generic"
				   || _assemblies.Contains(type.Assembly);
		}

		/// <summary>
		/// Dictionary wrapper whose indexer returns null for unknown names and adds or overwrites
		/// on set.
		/// </summary>
		public class BindingMapper
		{
			private readonly Dictionary<string, Type> _content;

			public BindingMapper()
			{
				_content = new Dictionary<string, Type>();
			}

			public Type this[string typeName]
			{
				get
				{
					return (!_content.ContainsKey(typeName)) ? (null) : _content[typeName];
				}
				set
				{
					if (!_content.ContainsKey(typeName))
					{
						_content.Add(typeName, value);
					}
					else
					{
						_content[typeName] = value;
					}
				}
			}
		}

	}
}
