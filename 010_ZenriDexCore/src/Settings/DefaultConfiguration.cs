/*
 * Builds the built-in configuration: a fixed list of recipes, each binding a trigger (a hotkey
 * string, or an event when a virtual desktop is created) to one command ingredient with a
 * parameter dictionary, plus six region presets made of nested splits. The constructor builds it
 * once, so Configuration is set immediately. InitializeAsync builds it again and replaces the
 * property with a new object. At the end of each build the installed version is looked up through
 * Squirrel's UpdateManager, and its prerelease label picks the update channel; when the lookup
 * fails, the channel stays at the Configuration class's own default.
 */
using ZenriDex.Core.Commands;
using ZenriDex.Core.Commands.UI;
using ZenriDex.Core.Commands.Window;
using ZenriDex.Core.Keyboard;
using ZenriDex.Core.Settings.Triggers;
using NuGet;
using Serilog;
using Squirrel;
using System;
using System.Net.Http;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Registered as an async initializer service, so InitializeAsync is the hook for rebuilding;
    /// nothing here depends on it having run, because the constructor already fills Configuration.
    /// </summary>
    public class DefaultConfiguration : IAsyncInitializerService
    {
        /// <summary>
        /// May be null: Build only touches it through the null-conditional operator, so a null
        /// logger just drops the channel log line.
        /// </summary>
        private readonly Serilog.ILogger _logger;

        public DefaultConfiguration(Serilog.ILogger logger)
        {
            _logger = logger;
            // Building here means the installed-version lookup and its UpdateManager run as part
            // of construction, not only during initialization.
            Configuration = Build();
        }

        /// <summary>
        /// Only the constructor and InitializeAsync assign it, each time with a freshly built
        /// object, so callers that kept the previous instance do not see the replacement.
        /// </summary>
        public Configuration Configuration { get; private set; }

        /// <summary>
        /// Creates a new Configuration on every call and shares no state between calls apart from
        /// the logger; recipes are added in a fixed order, Presets is assigned after them, and the
        /// update channel is adjusted last.
        /// </summary>
        private Configuration Build()
        {
            var defaultConfiguration = new Configuration();

            // Every recipe follows the same shape: a display name from
            // DefaultConfigurationStrings, an Id with the __builtin. prefix, one ingredient naming
            // a command by a "category:action" string with optional parameters, and one trigger.
            // Across this method the 33 Ids are all distinct, and so are the hotkey strings, so
            // adding a recipe means picking an unused value for both.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowLeft,
                Id = "__builtin.move.left",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        // The four plain move recipes pass only a direction; the swap recipes
                        // further down reuse the same command and differ only by an extra swap
                        // flag set to true and by Alt in the hotkey.
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Left }
                        }
                    }
                },

                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Left" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowUp,
                Id = "__builtin.move.up",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Up }
                        }
                    }
                },

                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Up" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowRight,
                Id = "__builtin.move.right",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Right }
                        }
                    }
                },

                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Right" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowDown,
                Id = "__builtin.move.down",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Down }
                        }
                    }
                },

                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Down" } }
            });

            // Same window:move command as the Windows+Left recipe plus swap set to true; parameter
            // keys are plain strings, so the compiler does not check them against what the command
            // expects.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.SwapWindowLeft,
                Id = "__builtin.swap.left",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Left },
                            { "swap", true }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+Left" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.SwapWindowUp,
                Id = "__builtin.swap.up",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Up },
                            { "swap", true }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+Up" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.SwapWindowRight,
                Id = "__builtin.swap.right",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Right },
                            { "swap", true }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+Right" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.SwapWindowDown,
                Id = "__builtin.swap.down",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "direction", Direction.Down },
                            { "swap", true }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+Down" } }
            });

            // Center and maximize take no parameters, so their ingredients leave Parameters
            // untouched.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.CenterWindow,
                Id = "__builtin.center",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:center"                        
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+C" } }
            });

            // Windows+Alt+C and Windows+Alt+M share the Alt modifier with the swap hotkeys but use
            // letter keys, so they do not collide with the arrow-key bindings.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MaximizeToMonitor,
                Id = "__builtin.maximize",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:maximize"
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Alt+M" } }
            });

            // The nine grid recipes bind Ctrl+Alt plus a numeric-keypad digit laid out like the
            // keypad itself: 7, 8, 9 for the top row, 4, 5, 6 for the middle, 1, 2, 3 for the
            // bottom. Each passes the matching GridPosition as the preset. The modifier is written
            // Ctrl here and Control in the Windows+Control hotkeys further down.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceTopLeft,
                Id = "__builtin.grid.topleft",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.TopLeft }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad7" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceTop,
                Id = "__builtin.grid.top",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.Top }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad8" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceTopRight,
                Id = "__builtin.grid.topright",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.TopRight }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad9" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceLeft,
                Id = "__builtin.grid.left",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.Left }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad4" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceCenter,
                Id = "__builtin.grid.center",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.Center }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad5" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceRight,
                Id = "__builtin.grid.right",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.Right }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad6" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceBottomLeft,
                Id = "__builtin.grid.bottomleft",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.BottomLeft }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad1" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceBottom,
                Id = "__builtin.grid.bottom",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.Bottom }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad2" } }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.GridPlaceBottomRight,
                Id = "__builtin.grid.bottomright",
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:cycle-position",
                        Parameters =
                        {
                            { "preset", GridPosition.BottomRight }
                        }
                    }
                },
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Ctrl+Alt+NumPad3" } }
            });

            // Triggers are listed before Ingredients from here on; the two initializers set
            // independent members, so their order does not change the resulting recipe. This one
            // opens the ChangeRegions window on Windows+Control+R.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ChangeRegions,
                Id = "__builtin.ui.changeregions",
                Triggers =
                {
                    new HotkeyTriggerConfiguration { Hotkey = "Windows+Control+R" }
                },

                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "ui:open",
                        Parameters =
                        {
                            { "window", UIWindow.ChangeRegions }
                        }
                    }
                }
            });

            // Same ui:open command as the previous recipe, with the window parameter selecting
            // Settings instead of ChangeRegions.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.Settings,
                Id = "__builtin.ui.settings",
                Triggers =
                {
                    new HotkeyTriggerConfiguration { Hotkey = "Windows+Control+T" }
                },

                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "ui:open",
                        Parameters =
                        {
                            { "window", UIWindow.Settings }
                        }
                    }
                }
            });

            // The only recipe without a hotkey: its trigger is a
            // VirtualDesktopCreatedTriggerConfiguration with no properties set, and it opens the
            // same ChangeRegions window as the Windows+Control+R recipe.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ChangeRegionsOnNewVirtualDesktop,
                Id = "__builtin.virtualdesktops.changeregions",
                Triggers = {
                    new VirtualDesktopCreatedTriggerConfiguration()
                },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        // Parameters match the Windows+Control+R recipe exactly and only the
                        // trigger differs, so editing the window here leaves the hotkey recipe
                        // unchanged.
                        Command = "ui:open",
                        Parameters =
                        {
                            { "window", UIWindow.ChangeRegions }
                        }
                    }
                }
            });

            // Moving to another virtual desktop reuses window:move, but with a virtualdesktop
            // parameter instead of direction; Next and Previous are bound to Windows+Control+Alt
            // with Right and Left.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowToNextVirtualDesktop,
                Id = "__builtin.virtualdesktops.next",
                Triggers = {
                    new HotkeyTriggerConfiguration { Hotkey = "Windows+Control+Alt+Right" }
                },
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "virtualdesktop", VirtualDesktopDefinition.Next }
                        }
                    }
                }
            });

            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.MoveWindowToPreviousVirtualDesktop,
                Id = "__builtin.virtualdesktops.previous",
                Triggers = {
                    new HotkeyTriggerConfiguration { Hotkey = "Windows+Control+Alt+Left" }
                },
                Ingredients = {
                    new IngredientConfiguration
                    {
                        Command = "window:move",
                        Parameters =
                        {
                            { "virtualdesktop", VirtualDesktopDefinition.Previous }
                        }
                    }
                }
            });

            // Expand recipes use Windows+Control and contract recipes Windows+Alt, both on keypad
            // 4, 6, 8 and 2 for left, right, up and down. All eight pass the same "to" value as a
            // single comma-separated string, not a list.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ExpandLeft,
                Id = "__builtin.expand.left",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Control+NumPad4" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:expand",
                        Parameters =
                        {
                            { "edge", Side.Left },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ExpandRight,
                Id = "__builtin.expand.right",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Control+NumPad6" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:expand",
                        Parameters =
                        {
                            { "edge", Side.Right },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ExpandUp,
                Id = "__builtin.expand.up",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Control+NumPad8" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:expand",
                        Parameters =
                        {
                            { "edge", Side.Top },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ExpandDown,
                Id = "__builtin.expand.down",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Control+NumPad2" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:expand",
                        Parameters =
                        {
                            { "edge", Side.Bottom },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            // Each contract recipe names the edge on the side opposite its own direction:
            // ContractLeft passes Side.Right, ContractRight Side.Left, ContractUp Side.Bottom and
            // ContractDown Side.Top. Each expand recipe passes the edge in its own direction.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ContractLeft,
                Id = "__builtin.contract.left",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Alt+NumPad4" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:contract",
                        Parameters =
                        {
                            { "edge", Side.Right },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ContractRight,
                Id = "__builtin.contract.right",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Alt+NumPad6" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:contract",
                        Parameters =
                        {
                            { "edge", Side.Left },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ContractUp,
                Id = "__builtin.contract.up",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Alt+NumPad8" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:contract",
                        Parameters =
                        {
                            { "edge", Side.Bottom },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.ContractDown,
                Id = "__builtin.contract.down",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey="Windows+Alt+NumPad2" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "window:contract",
                        Parameters =
                        {
                            { "edge", Side.Top },
                            { "to", "Window, Region, Screen" }
                        }
                    }
                }
            });

            // Selects a region preset for the monitor given by MonitorArgumentDefinition.Current,
            // bound to Windows+Control+E.
            defaultConfiguration.Recipes.Add(new RecipeConfiguration
            {
                Name = DefaultConfigurationStrings.SelectPreset,
                Id = "__builtin.preset",
                Triggers = { new HotkeyTriggerConfiguration { Hotkey = "Windows+Control+E" } },
                Ingredients =
                {
                    new IngredientConfiguration
                    {
                        Command = "regions:select",
                        Parameters =
                        {
                            { "monitor", MonitorArgumentDefinition.Current }
                        }
                    }
                }
            });

            // Assigns a new list rather than adding to one, so whatever list Presets held is
            // replaced wholesale. Each Split carries an Orientation and a Distance, and a child
            // split can refine either side. The fractions with d suffixes are double arithmetic:
            // 1d / 4d is 0.25, 2d / 3d about 0.667, 3d/12d is 0.25 and 9d/12d is 0.75. The two
            // TwoOn presets mirror each other: 0.25 with Child1 split in half, versus 0.75 with
            // Child2 split in half.
            defaultConfiguration.Presets = new System.Collections.Generic.List<RegionConfiguration>
            {
                new SplitRegionConfiguration
                {
                    // The first three presets split at 0.5: the first two once, and Quarters once
                    // more on each child, which gives four cells.
                    Name = DefaultConfigurationStrings.PresetVertical,
                    Splits = new Split
                    {
                        Orientation = Orientation.Horizontal,
                        Distance = 0.5d
                    }
                },
                new SplitRegionConfiguration
                {
                    Name = DefaultConfigurationStrings.PresetHorizontal,
                    Splits = new Split
                    {
                        Orientation = Orientation.Vertical,
                        Distance = 0.5d
                    }
                },
                new SplitRegionConfiguration
                {
                    Name = DefaultConfigurationStrings.PresetQuarters,
                    Splits = new Split
                    {
                        Orientation = Orientation.Horizontal,
                        Distance = 0.5d,

                        Child1 = new Split
                        {
                            Orientation = Orientation.Vertical,
                            Distance = 0.5d
                        },
                        Child2 = new Split
                        {
                            Orientation = Orientation.Vertical,
                            Distance = 0.5d
                        }
                    }
                },
                new SplitRegionConfiguration
                {
                    Name = DefaultConfigurationStrings.PresetUltraWideThreeWay,
                    Splits = new Split
                    {
                        Orientation = Orientation.Horizontal,
                        Distance = 1d / 4d,

                        Child2 = new Split
                        {
                            Orientation = Orientation.Horizontal,
                            Distance = 2d / 3d
                        }
                    }
                },
                new SplitRegionConfiguration
                {
                    Name = DefaultConfigurationStrings.PresetTwoOnTheLeft,
                    Splits = new Split
                    {
                        Orientation = Orientation.Horizontal,
                        Distance = 3d/12d,
                        Child1 = new Split
                        {
                            Orientation = Orientation.Vertical,
                            Distance = 0.5d
                        }
                    }
                },
                new SplitRegionConfiguration
                {
                    Name = DefaultConfigurationStrings.PresetTwoOnTheRight,
                    Splits = new Split
                    {
                        Orientation = Orientation.Horizontal,
                        Distance = 9d/12d,
                        Child2 = new Split
                        {
                            Orientation = Orientation.Vertical,
                            Distance = 0.5d
                        }
                    }
                },
            };

            // Looked up after recipes and presets are in place; it is null when
            // GetInstalledVersion swallows a failure, as happens when the program is not running
            // from an installed copy.
            var installedVersion = GetInstalledVersion();

            // With no installed version the channel assignment is skipped, and Updates.Channel
            // keeps whatever the new Configuration started with.
            if(installedVersion != null)
            {
                // SpecialVersion is the prerelease label. For example, 1.2.0-Alpha3 gives Alpha3,
                // which lowercases to alpha3, starts with alpha and selects the Alpha channel. The
                // ?. chain yields null when there is no label, and comparing with == true turns
                // that null into false.
                if (installedVersion.SpecialVersion?.ToLowerInvariant()?.StartsWith("alpha") == true)
                    defaultConfiguration.Updates.Channel = UpdateChannelType.Alpha;

                // A label cannot start with both alpha and beta, so at most one of the two
                // assignments runs; a label such as rc1 matches neither and leaves the default.
                if (installedVersion.SpecialVersion?.ToLowerInvariant()?.StartsWith("beta") == true)
                    defaultConfiguration.Updates.Channel = UpdateChannelType.Beta;
            }

            // Logs the channel whether or not it was changed, so the message also reports an
            // unchanged default.
            _logger?.Information("Setting update channel to {stability} in default configuration", defaultConfiguration.Updates.Channel);
            return defaultConfiguration;
        }

        /// <summary>
        /// Does its work synchronously and returns a completed task; the rebuild repeats the
        /// version lookup and leaves the previous Configuration object as it was for anyone still
        /// holding it.
        /// </summary>
        public Task InitializeAsync()
        {
            // Build fills a local object first, so the property goes straight from the old
            // complete object to the new one.
            Configuration = Build();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns the version Squirrel reports for the current installation, or null on any
        /// exception, since the catch block has no filter.
        /// </summary>
        private SemanticVersion GetInstalledVersion()
        {
            try
            {
                // The manager is created from Constants.BaseUri as a string and disposed by the
                // using block as soon as the version is read, whether the read returns or throws.
                using (var manager = new UpdateManager(Constants.BaseUri.ToString()))
                {
                    // This call sits inside the try, so an exception from it is caught as well,
                    // not only one from the constructor.
                    return manager.CurrentlyInstalledVersion();
                }
            }
            catch
            {
                // This is totally normal when not installed through an installer.
                return default(SemanticVersion);
            }
        }
    }
}
