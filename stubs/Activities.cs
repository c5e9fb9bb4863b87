// Stand-in for System.Activities (Windows Workflow Foundation), which neither Mono nor a registry
// has. It holds only the members that the activities call, and WorkflowInvoker, the entry point
// through which a workflow host runs one activity.
namespace System.Activities
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class Activity
    {
        public string DisplayName { get; set; }

        internal abstract object Run(CodeActivityContext context);
    }

    public abstract class CodeActivity : Activity
    {
        protected abstract void Execute(CodeActivityContext context);

        internal override object Run(CodeActivityContext context)
        {
            Execute(context);
            return null;
        }
    }

    public abstract class CodeActivity<TResult> : Activity
    {
        protected abstract TResult Execute(CodeActivityContext context);

        internal override object Run(CodeActivityContext context)
        {
            return Execute(context);
        }
    }

    /// <summary>
    /// Holds the value bound to each argument for one run of an activity.
    /// </summary>
    public sealed class CodeActivityContext
    {
        internal readonly Dictionary<object, object> Values = new();
    }

    public sealed class InArgument<T>
    {
        public T Get(CodeActivityContext context)
        {
            return context.Values.TryGetValue(this, out var value) ? (T)value : default;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    public static class WorkflowInvoker
    {
        /// <summary>
        /// Binds each input to the InArgument property of the same name, runs the activity and
        /// returns its outputs: the result of a CodeActivity&lt;TResult&gt; under "Result".
        /// </summary>
        public static IDictionary<string, object> Invoke(Activity activity, IDictionary<string, object> inputs)
        {
            var context = new CodeActivityContext();
            foreach (var property in activity.GetType().GetProperties()
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(InArgument<>)))
            {
                // An argument left unset is created, as the workflow runtime does, and reads as default.
                var argument = property.GetValue(activity) ?? Activator.CreateInstance(property.PropertyType);
                property.SetValue(activity, argument);
                if (inputs.TryGetValue(property.Name, out var value))
                {
                    context.Values[argument] = value;
                }
            }

            var result = activity.Run(context);
            return activity is CodeActivity ? new Dictionary<string, object>() : new Dictionary<string, object> { ["Result"] = result };
        }
    }
}
