/*
 * Builds the editor pages for a recipe's ingredients and triggers, and one editor for each
 * argument. For an ingredient, it finds the registered command by name, builds a request from the
 * stored parameters, and binds each argument editor to the matching request property through
 * reflection. A setter also copies each value into the ingredient's parameters. For a trigger, the
 * editors bind to properties of the trigger configuration itself. Each editor is chosen by the
 * definition's type, wrapped when the argument is nullable, falls back to a text editor, and has
 * its properties filled by the container.
 */
using System;
using System.Linq;
using System.Reflection;
using ZenriDex.Core.Commands;
using ZenriDex.Core.Recipes.Triggers;
using ZenriDex.Core.Settings;
using ZenriDex.Core.Settings.Triggers;
using ZenriDex.UI.Components.Arguments;
using ZenriDex.UI.Components.Arguments.Boolean;
using ZenriDex.UI.Components.Arguments.Enum;
using ZenriDex.UI.Components.Arguments.File;
using ZenriDex.UI.Components.Arguments.Hotkey;
using ZenriDex.UI.Components.Arguments.Int;
using ZenriDex.UI.Components.Arguments.Monitor;
using ZenriDex.UI.Components.Arguments.MultipleSelection;
using ZenriDex.UI.Components.Arguments.Nullable;
using ZenriDex.UI.Components.Arguments.Suggestive;
using ZenriDex.UI.Components.Arguments.Text;
using ZenriDex.UI.Components.Arguments.VirtualDesktop;
using ZenriDex.UI.Components.Arguments.Window;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Ingredient;
using ZenriDex.UI.Components.Settings.Recipes.Editor.Trigger;
using ZenriDex.UI.ViewModels;
using Caliburn.Micro;

using LocalizedCommandDefinition = ZenriDex.Core.Commands.LocalizedCommandDefinition;

namespace ZenriDex.UI.Components.Settings.Recipes.Editor
{
    internal class RecipeViewModelHelper : IRecipeViewModelHelper
    {
        /// <summary>
        /// Used only to fill in properties of each new argument editor.
        /// </summary>
        private readonly SimpleContainer _container;
        private readonly ICommandRegistry _commandRegistry;

        public RecipeViewModelHelper(SimpleContainer container, ICommandRegistry commandRegistry)
        {
            _container = container;
            _commandRegistry = commandRegistry;
        }

        public IngredientViewModel CreateIngredientViewModel(
            IngredientConfiguration ingredient,
            RecipeConfiguration recipe)
        {
            var definition = _commandRegistry.Definitions.FirstOrDefault(
                c => c.Shared.Name == ingredient.Command
            );
            // A command that is not, or no longer, registered has no arguments to edit, so its
            // ingredient gets no page; it stays in the recipe as it is.
            if (definition == null)
            {
                return null;
            }

            // The request holds the stored parameter values that the argument editors show and
            // change.
            var request = _commandRegistry.CreateRequest(ingredient.Command, ingredient.Parameters);
            // One editor for each argument, in the definition's order.
            var arguments = definition.Arguments
                .Select(a => CreateIngredientArgumentViewModel(a, request, ingredient))
                .ToList();

            return new IngredientViewModel(
                ingredient,
                definition,
                request,
                arguments,
                recipe
            );
        }

        public TriggerViewModel CreateTriggerViewModel(
            TriggerConfiguration configuration,
            TriggerDefinition definition,
            RecipeConfiguration recipe)
        {
            // The definition must not be null here, since its arguments are read directly.
            var arguments = definition.Arguments
                .Select(a => CreateTriggerArgumentViewModel(a, configuration))
                .ToList();

            return new TriggerViewModel(
                configuration,
                definition,
                arguments,
                recipe
            );
        }

        private static PropertyReference CreateIngredientPropertyReference(
            ArgumentDefinition definition,
            object request,
            IngredientConfiguration configuration)
        {
            // The request needs a public property named exactly as the argument. That property's
            // type selects the closed reference type; for example, an int property gives
            // PropertyReference<int>.
            var property = request.GetType().GetProperty(definition.Name);
            var referenceType = typeof(PropertyReference<>).MakeGenericType(property.PropertyType);
            var referenceConstructor = referenceType.GetConstructor(new[]
            {
                typeof(object),
                typeof(string),
                typeof(PropertyReferenceSetterDelegate)
            });

            return (PropertyReference)referenceConstructor.Invoke(new object[]
            {
                request,
                definition.Name,
                (PropertyReferenceSetterDelegate)(value =>
                    configuration.Parameters[definition.Name.ToLowerInvariant()] = value)
            });
        }

        private static PropertyReference CreateTriggerPropertyReference(
            ArgumentDefinition definition,
            object request)
        {
            // Here the object is the trigger configuration itself, and no setter delegate is
            // passed.
            var property = request.GetType().GetProperty(definition.Name);
            var referenceType = typeof(PropertyReference<>).MakeGenericType(property.PropertyType);
            var referenceConstructor = referenceType.GetConstructor(new[]
            {
                typeof(object),
                typeof(string),
            });

            return (PropertyReference)referenceConstructor.Invoke(new object[]
            {
                request,
                definition.Name,
            });
        }

        private IArgumentEditorViewModel CreateIngredientArgumentViewModel(
            ArgumentDefinition definition,
            object request,
            IngredientConfiguration configuration)
        {
            var reference = CreateIngredientPropertyReference(definition, request, configuration);

            return CreateArgumentViewModelInternal(definition, reference);
        }

        private IArgumentEditorViewModel CreateTriggerArgumentViewModel(
            ArgumentDefinition definition,
            TriggerConfiguration configuration)
        {
            var reference = CreateTriggerPropertyReference(definition, configuration);

            return CreateArgumentViewModelInternal(definition, reference);
        }

        private IArgumentEditorViewModel CreateArgumentViewModelInternal(
            ArgumentDefinition definition,
            PropertyReference reference)
        {
            // A nullable argument gets its type's editor over a non-nullable view of the
            // reference. That editor sits inside a wrapper that keeps the original reference.
            if (definition.IsNullable)
            {
                var editor = CreateArgumentViewModelByType(definition, reference.AsNonNullable());

                return new NullableWrapperEditorViewModel(definition, editor, reference);
            }

            return CreateArgumentViewModelByType(definition, reference);
        }

        private IArgumentEditorViewModel CreateArgumentViewModelByType(
            ArgumentDefinition definition,
            PropertyReference reference)
        {
            IArgumentEditorViewModel viewModel = null;

            // The checks run in order and the first match wins. Each cast assumes the reference's
            // value type fits the chosen editor; for example, a bool argument needs a
            // PropertyReference<bool>.
            if (definition is BoolArgumentDefinition)
            {
                viewModel = new BooleanEditorViewModel((BoolArgumentDefinition)definition, (PropertyReference<bool>)reference);
            }
            else if (definition is IntArgumentDefinition)
            {
                viewModel = new IntEditorViewModel((IntArgumentDefinition)definition, (PropertyReference<int>)reference);
            }
            else if (definition is MonitorArgumentDefinition)
            {
                viewModel = new MonitorViewModel((MonitorArgumentDefinition)definition, (PropertyReference<string>)reference);
            }
            else if (definition is MultipleSelectionArgumentDefinition)
            {
                viewModel = new MultipleSelectionViewModel(
                    (MultipleSelectionArgumentDefinition)definition,
                    (PropertyReference<string[]>)reference
                );
            }
            else if (definition is ISuggestiveArgumentDefinition)
            {
                viewModel = new SuggestiveEditorViewModel(definition, (PropertyReference<string>)reference);
            }
            else if (definition is FileArgumentDefinition)
            {
                viewModel = new FileEditorViewModel((FileArgumentDefinition)definition, (PropertyReference<string>)reference);
            }
            else if (definition is HotkeyArgumentDefinition)
            {
                viewModel = new HotkeyEditorViewModel(definition, (PropertyReference<string>)reference);
            }
            else if (definition is WindowArgumentDefinition)
            {
                viewModel = new WindowEditorViewModel((WindowArgumentDefinition)definition, (PropertyReference<string>)reference);
            }
            else if (definition is VirtualDesktopDefinition)
            {
                viewModel = new VirtualDesktopEditorViewModel((VirtualDesktopDefinition)definition, (PropertyReference<string>)reference);
            }
            else
            {
                var defType = definition.GetType();

                // Enum arguments are recognized by their closed generic definition type. The
                // editor is built for the definition's data type, and its constructor is found by
                // the exact runtime types of the definition and the reference.
                if (defType.IsConstructedGenericType &&
                    defType.GetGenericTypeDefinition() == typeof(EnumArgumentDefinition<>))
                {
                    viewModel = typeof(EnumEditorViewModel<>)
                        .MakeGenericType(definition.DataType)
                        .GetConstructor(new[]
                        {
                            definition.GetType(),
                            reference.GetType(),
                        })
                        .Invoke(new object[]
                        {
                            definition,
                            reference,
                        }) as IArgumentEditorViewModel;
                }
            }

            // Anything still unmatched gets a text editor, which needs a string reference.
            if (viewModel == null)
            {
                viewModel = new TextEditorViewModel(definition, (PropertyReference<string>)reference);
            }

            // Lets the container fill in the new editor's properties before it is returned.
            _container.BuildUp(viewModel);

            return viewModel;
        }
    }
}
