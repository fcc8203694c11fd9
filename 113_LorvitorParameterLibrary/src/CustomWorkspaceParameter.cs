/*
 * Wraps a CustomParameter as a workspace parameter. The constructor copies its name, category,
 * description and alias into ParameterBase, and the whole parameter is kept as JSON in Definition.
 * Values are computed from the active variant's own definition and formatting, not from
 * Definition. The explicit IParameter members forward to the inherited properties and methods.
 */
namespace Lorvitor.ParameterLibrary
{
   using ComponentModel;
   using Models;

   public class CustomWorkspaceParameter : ParameterBase, IInterpretableParameter, IParameter
   {
      private readonly CustomParameter parameter;

      public CustomWorkspaceParameter(CustomParameter parameter, bool isReadOnly)
      {
         this.parameter = parameter;
         // Writability is the inverse of the flag, so a read-only parameter gets CanWrite false.
         this.CanWrite = !isReadOnly;
         this.Definition = parameter.ToJson();
         this.Label = parameter.Name.Value;
         // Unit always starts empty.
         this.Unit = string.Empty;
         this.Category = parameter.Category.Value;
         this.Description = parameter.Description;
         this.Alias = parameter.Alias;
      }

      public CustomParameter Parameter
      {
         get
         {
            return this.parameter;
         }
      }

      public object GetValue(IInterpreter interpreter)
      {
         // The active variant's definition is interpreted, not the JSON stored in Definition, so
         // edits to Definition do not change the computed value.
         object value = interpreter.Interpret(this.Parameter.Active.Value.Definition);
         return this.Parameter.Active.Value.Format(value);
      }

      public string GetValueAsString(IInterpreter interpreter)
      {
         object value = this.GetValue(interpreter);
         // Receives the value GetValue has already formatted and formats it again as text.
         return this.Parameter.Active.Value.FormatAsString(value);
      }

      public override string GetName()
      {
         // A non-empty alias takes precedence over the name.
         return string.IsNullOrEmpty(this.Parameter.Alias) ? this.Parameter.Name.Value : this.Parameter.Alias;
      }

      string IParameter.Definition
      {
         get
         {
            return this.Definition;
         }
         set
         {
            this.Definition = value;
         }
      }

      string IParameter.Description
      {
         get
         {
            return this.Description;
         }
         set
         {
            this.Description = value;
         }
      }

      bool IParameter.CanWrite
      {
         get
         {
            return this.CanWrite;
         }
         set
         {
            this.CanWrite = value;
         }
      }

      string IParameter.Unit
      {
         get
         {
            return this.Unit;
         }
         set
         {
            this.Unit = value;
         }
      }

      string IParameter.Label
      {
         get
         {
            return this.Label;
         }
         set
         {
            this.Label = value;
         }
      }

      string IParameter.Category
      {
         get
         {
            return this.Category;
         }
         set
         {
            this.Category = value;
         }
      }

      string IParameter.Alias
      {
         get
         {
            return this.Alias;
         }
         set
         {
            this.Alias = value;
         }
      }

      string IParameter.GetExportId()
      {
         // The base. prefix calls ParameterBase's version directly, so a later override in a
         // derived class is bypassed when called through IParameter.
         return base.GetExportId();
      }

      string IParameter.GetExportLabel()
      {
         return base.GetExportLabel();
      }
   }
}
