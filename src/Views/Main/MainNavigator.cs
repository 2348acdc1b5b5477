/*
 * Routes admin hotkey commands to screen controllers and swaps their views into the main window's
 * areas. The keyboard processor raises a command, and ProcessCommand maps it through the admin key
 * bindings to one of eight entry screens. Each Activate method builds that screen's controller and
 * wires its events, so the screen can move on to related screens such as add, details or back to
 * its navigation list. ActivateController keeps at most one controller per type in a shared map
 * and replaces any old one, and Navigate puts the controller's view into the area the view names.
 * Controller_Disposed drops an entry when a controller is disposed elsewhere.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BeltaFen.Desktop.Enums;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Models.EventArgs;
using BeltaFen.Desktop.Views.Captioning;
using BeltaFen.Desktop.Views.Category.Add;
using BeltaFen.Desktop.Views.Category.Main;
using BeltaFen.Desktop.Views.Category.Navigation;
using BeltaFen.Desktop.Views.File.Add;
using BeltaFen.Desktop.Views.File.Edit;
using BeltaFen.Desktop.Views.File.Navigation;
using BeltaFen.Desktop.Views.List.AddAbbreviation;
using BeltaFen.Desktop.Views.List.AddPreset;
using BeltaFen.Desktop.Views.List.Create;
using BeltaFen.Desktop.Views.List.Main;
using BeltaFen.Desktop.Views.List.Navigation;
using BeltaFen.Desktop.Views.Script.Add;
using BeltaFen.Desktop.Views.Script.Main;
using BeltaFen.Desktop.Views.Script.Navigation;
using BeltaFen.Desktop.Views.Setup.EditCaptioner;
using BeltaFen.Desktop.Views.Setup.Navigation;
using BeltaFen.Desktop.Views.Settings;
using BeltaFen.Desktop.Views.Speaker.Add;
using BeltaFen.Desktop.Views.Speaker.Details;
using BeltaFen.Desktop.Views.Speaker.Navigation;

namespace BeltaFen.Desktop.Views.Main
{
    internal class MainNavigator
    {
        /// <summary>
        /// Source of detected shortcuts. The constructor subscribes ProcessCommand to its
        /// CommandDetected event, and nothing in this class unsubscribes it.
        /// </summary>
        private readonly KeyboardProcessor KeyboardProcessor;

        /// <summary>
        /// Keyed by the exact controller class, so at most one controller of each type is held at a
        /// time. ActivateController adds and replaces entries, and Controller_Disposed removes
        /// them.
        /// </summary>
        private readonly ConcurrentDictionary<Type, ControllerBase> Controllers;

        /// <summary>
        /// Host controls keyed by area type; Navigate picks the one named by a view's AreaType. The
        /// constructor copies the caller's dictionary into this map, so later changes to the
        /// caller's dictionary do not reach it.
        /// </summary>
        private readonly ConcurrentDictionary<ViewAreaTypes, Control> Areas;

        public MainNavigator(Dictionary<ViewAreaTypes, Control> areas, KeyboardProcessor keyboardProcessor)
        {
            Controllers = new ConcurrentDictionary<Type, ControllerBase>();
            Areas = new ConcurrentDictionary<ViewAreaTypes, Control>(areas);
            KeyboardProcessor = keyboardProcessor;
            KeyboardProcessor.CommandDetected += ProcessCommand;
        }

        /// <summary>
        /// Handles each detected shortcut. While the hotkey form opened from SettingsView exists
        /// and is created, the shortcut only closes that form and selects no screen. Otherwise the
        /// shortcut is looked up among the bindings of Admin mode only, and the binding's Name
        /// picks the screen. A shortcut with no admin binding, or a binding whose Name is not F1 to
        /// F8, does nothing.
        /// </summary>
        public void ProcessCommand(object sender, Desktop.EventArgs.CommandEventArgs e)
        {
            if (SettingsView.hotKeyForm != null && SettingsView.hotKeyForm.Created)
            {
                SettingsView.hotKeyForm.Dispose();
                SettingsView.hotKeyForm.Close();
            }
            else
            {
                KeyBindingDomainModel keyBindingModel = ApplicationContext.Instance.Model.GetKeyBindingByCommandAndKeyBindingModeType(e.KeyboardShortcut, KeyBindingModeType.Admin);

                if (keyBindingModel != null)
                {
                    // The cases compare the binding's Name, not the pressed key. For example, if
                    // the admin binding named F3 is assigned some other shortcut, pressing that
                    // shortcut opens the list navigation screen.
                    switch (keyBindingModel.Name)
                    {
                        case KeyBindingType.F1:
                            {
                                ActivateFileNavigationController();
                                break;
                            }
                        case KeyBindingType.F2:
                            {
                                // F2 and F8 open their screens directly and wire no follow-up
                                // events.
                                ActivateController<AddAbbreviationController>();
                                break;
                             }
                        case KeyBindingType.F3:
                            {
                                ActivateListNavigationController();
                                break;
                            }
                        case KeyBindingType.F4:
                            {
                                ActivateCategoryNavigationController();
                                break;
                            }
                        case KeyBindingType.F5:
                            {
                                ActivateSpeakerNavigationController();
                                break;
                            }
                        case KeyBindingType.F6:
                            {
                                 ActivateScriptNavigationController();
                                break;
                            }
                        case KeyBindingType.F7:
                            {
                                ActivateSetupNavigationController();
                                break;
                            }
                        case KeyBindingType.F8:
                            {
                                ActivateController<SettingsController>();
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Each Activate method below gets a newly built controller from ActivateController, so the
        /// handlers it attaches live on that instance only and do not pile up across visits. Here,
        /// creating a script leads to the add screen, and choosing one opens it by the number in
        /// the event data.
        /// </summary>
        private void ActivateScriptNavigationController()
        {
            var scriptNavigationController = ActivateController<ScriptNavigationController>();
            scriptNavigationController.CreateScriptActivated += (sender, e) =>
            {
                ActivateScriptAddController();
            };
            scriptNavigationController.ScriptActivated += (object sender, Desktop.Views.EventArgs.ObjectNumberEventArgs e) =>
            {
                ActivateScriptMainController(e.Data);
            };
        }

        /// <summary>
        /// The script number reaches the controller's constructor through ActivateController's
        /// args. Going back rebuilds the script list instead of reusing an earlier one.
        /// </summary>
        private void ActivateScriptMainController(int id)
        {
            var scriptMainController = ActivateController<ScriptMainController>(id);

            scriptMainController.GoBackActivated += (sender, e) =>
            {
                ActivateScriptNavigationController();
            };
        }

        /// <summary>
        /// When the add screen closes, a new script list is built and shown.
        /// </summary>
        private void ActivateScriptAddController()
        {
            ScriptAddController scriptAddController = ActivateController<ScriptAddController>();
            scriptAddController.Closed += (sender, e) =>
            {
                ActivateScriptNavigationController();
            };
        }

        /// <summary>
        /// The new-project and edit-session-name requests each open their dialog. Both dialogs
        /// return here when submitted.
        /// </summary>
        private void ActivateFileNavigationController()
        {
            FileNavigationController fileNavigationController = ActivateController<FileNavigationController>();
            fileNavigationController.NewProjectActivated += (sender, e) =>
            {
                ActivateFileAddController();
            }; 
            fileNavigationController.EditSessionNameActivated += (sender, e) =>
            {
                ActivateFileEditSessionNameController();
            };
        }

        private void ActivateFileEditSessionNameController()
        {
            FileEditSessionNameController fileEditSessionNameController = ActivateController<FileEditSessionNameController>();
            fileEditSessionNameController.DialogSubmitted += (sender, e) =>
            {
                ActivateFileNavigationController();
            };
        }

        private void ActivateFileAddController()
        {
            FileAddController fileAddController = ActivateController<FileAddController>();
            fileAddController.DialogSubmitted += (sender, e) =>
            {
                ActivateFileNavigationController();
            };
        }

        /// <summary>
        /// Creating a speaker opens the add screen; showing one opens its details by the name
        /// carried in the event data.
        /// </summary>
        private void ActivateSpeakerNavigationController()
        {
            SpeakerNavigationController speakerNavigationController = ActivateController<SpeakerNavigationController>();
            speakerNavigationController.CreateSpeakerActivated += (sender, e) =>
            {
                ActivateSpeakerAddController();
            };
            speakerNavigationController.ShowSpeakerActivated += (sender, e) =>
            {
                ActivateSpeakerDetailsController(e.Data);
            };
        }

        /// <summary>
        /// Closing and going back both lead to the same place, a rebuilt speaker list.
        /// </summary>
        private void ActivateSpeakerAddController()
        {
            SpeakerAddController speakerAddController = ActivateController<SpeakerAddController>();
            speakerAddController.Closed += (sender, e) =>
            {
                ActivateSpeakerNavigationController();
            };
            speakerAddController.GoBackActivated += (sender, e) =>
            {
                ActivateSpeakerNavigationController();
            };
        }

        /// <summary>
        /// The speaker name becomes the only constructor argument, so SpeakerDetailsController
        /// needs a constructor that accepts one string.
        /// </summary>
        private void ActivateSpeakerDetailsController(string name)
        {
            SpeakerDetailsController speakerDetailsController = ActivateController<SpeakerDetailsController>(name);
            speakerDetailsController.Closed += (sender, e) =>
            {
                ActivateSpeakerNavigationController();
            };
        }

        /// <summary>
        /// Creating a category opens the add screen, and showing a category opens the category
        /// screen.
        /// </summary>
        private void ActivateCategoryNavigationController()
        {
            CategoryNavigationController categoryNavigationController = ActivateController<CategoryNavigationController>();
            categoryNavigationController.CreateCategoryActivated += (sender, e) =>
            {
                ActivateCategoryAddController();
            };
            categoryNavigationController.ShowCategoryActivated += (sender, e) =>
            {
                ActivateCategoryAbbreviationController();
            };
        }

        /// <summary>
        /// Unlike the other screens, setup navigation is reused. When the map already holds it, the
        /// existing controller is shown again, together with the handlers wired on an earlier call,
        /// and no new handlers are added.
        /// </summary>
        private void ActivateSetupNavigationController()
        {
            if (Controllers.ContainsKey(typeof(SetupNavigationController)))
            {
                Navigate(Controllers[typeof(SetupNavigationController)]);
            }
            else
            {
                // With no entry yet, a controller is built with no constructor arguments and
                // shown. The ActivateController call below then replaces it with another new
                // instance and disposes the first, and only that second instance gets the event
                // handlers.
                var controller = CreateController(typeof(SetupNavigationController), null);
                var added = Controllers.TryAdd(typeof(SetupNavigationController), controller);
                if (added)
                {
                    Navigate(Controllers[typeof(SetupNavigationController)]);
                }

                var setupNavigationController = ActivateController<SetupNavigationController>();
                setupNavigationController.EditCaptionerActivated += (sender, e) =>
                {
                    ActivateEditCaptionerController(e.Data);
                };

                // A change to the captioner areas asks the captioning controller held in the map
                // to refresh its areas, passing false.
                setupNavigationController.CaptionerAreaChanged += (sender, e) =>
                {
                    ((CaptioningController)Controllers[typeof(CaptioningController)])?.UpdateCaptioningAreas(false);
                };
            }
        }

        /// <summary>
        /// Opens the captioner editor for the given number. Closing it goes back through
        /// ActivateSetupNavigationController, which reuses the setup entry if the map still holds
        /// it.
        /// </summary>
        private void ActivateEditCaptionerController(int id)
        {
            EditCaptionerController editCaptionerController = ActivateController<EditCaptionerController>(id);
            editCaptionerController.Closed += (sender, e) =>
            {
                ActivateSetupNavigationController();
            };
        }

        /// <summary>
        /// After the add screen closes, a new category navigation screen is built.
        /// </summary>
        private void ActivateCategoryAddController()
        {
            var categoryAddController = ActivateController<CategoryAddController>();
            categoryAddController.Closed += (sender, e) =>
            {
                ActivateCategoryNavigationController();
            };
        }

        /// <summary>
        /// From the category screen, the user can either go back to navigation or start adding a
        /// category.
        /// </summary>
        private void ActivateCategoryAbbreviationController()
        {
            var categoryController = ActivateController<CategoryController>();
            categoryController.GoBackActivated += (sender, e) =>
            {
                ActivateCategoryNavigationController();
            };
            categoryController.AddCategoryActivated += (sender, e) =>
            {
                ActivateCategoryAddController();
            };
        }

        /// <summary>
        /// Creating a list opens the create screen, and activating a list opens the list screen.
        /// </summary>
        private void ActivateListNavigationController()
        {
            ListNavigationController listNavigationController = ActivateController<ListNavigationController>();
            listNavigationController.CreateListActivated += (sender, e) =>
            {
                ActivateListCreateController();
            };
            listNavigationController.ListActivated += (sender, e) =>
            {
                ActivateListController();
            };
        }

        /// <summary>
        /// The preset collection from the list screen's event becomes the add-preset controller's
        /// constructor argument. Submitting the dialog returns to a newly built list screen.
        /// </summary>
        private void ActivateListAddPresetController(PresetCollectionDomainModel presetCollection)
        {
            ListAddPresetController listAddPresetController = ActivateController<ListAddPresetController>(presetCollection);
            listAddPresetController.DialogSubmitted += (sender, e) =>
            {
                ActivateListController();
            };
        }

        private void ActivateListCreateController()
        {
            var controller = ActivateController<ListCreateController>();
            controller.Closed += (sender, e) =>
            {
                ActivateListNavigationController();
            };
        }

        /// <summary>
        /// The list screen can go back, create a list, or add a preset, and the preset event passes
        /// its collection on.
        /// </summary>
        private void ActivateListController()
        {
            var controller = ActivateController<ListController>();
            controller.GoBackActivated += (sender, e) =>
            {
                ActivateListNavigationController();
            };
            controller.CreateListActivated += (sender, e) =>
            {
                ActivateListCreateController();
            };
            controller.AddPresetActivated += (sender, e) =>
            {
                ActivateListAddPresetController(e.Data);
            };
        }

        /// <summary>
        /// Builds a new controller of type T from args and shows it. AddOrUpdate runs the add
        /// factory when no T is held and the update factory otherwise, so the result is a new
        /// instance either way. For example, pressing F1 twice disposes the first file navigation
        /// controller and its view, then shows a second one. Activator picks the constructor of T
        /// that matches args.
        /// </summary>
        internal T ActivateController<T>(params object[] args) where T : ControllerBase
        {
            T controller = Controllers.AddOrUpdate(typeof(T), (controllerType) => {
                return CreateController(controllerType, args);
            }, (controllerType, existingController) => {
                // Replacing an existing controller disposes it and its view first. Its
                // Controller_Disposed is detached before, so its map entry is not removed while
                // AddOrUpdate is still building the new one, which then takes the entry.
                existingController.Disposed -= Controller_Disposed;
                existingController.View.Dispose();
                existingController.Dispose(); 
                return CreateController(controllerType, args);
            }) as T;

            // Removing the handler before adding it leaves exactly one Controller_Disposed
            // subscription on the controller, even if it already had one.
            controller.Disposed -= Controller_Disposed;
            controller.Disposed += Controller_Disposed;

            Navigate(controller);

            return controller;
        }

        /// <summary>
        /// Runs when a controller in the map is disposed other than by ActivateController's
        /// replacement, which detaches this handler first. It detaches itself, disposes the
        /// controller's view and drops the map entry. Map keys are typeof(T) of the exact
        /// controller class, so GetType() finds the same key.
        /// </summary>
        private void Controller_Disposed(object sender, System.EventArgs e)
        {
            ControllerBase controller = sender as ControllerBase;
            controller.Disposed -= Controller_Disposed;
            controller.View.Dispose();

            Controllers.TryRemove(controller.GetType(), out _);
        }


        /// <summary>
        /// A null args value, as on the setup path, selects the parameterless constructor. A params
        /// call with no arguments passes an empty array, which does the same. If no constructor
        /// matches, Activator throws.
        /// </summary>
        private ControllerBase CreateController(Type controllerType, object[] args)
        {
            ControllerBase controller = Activator.CreateInstance(controllerType, args) as ControllerBase;
            return controller;
        }

        /// <summary>
        /// Makes the controller's view the only child of the area its AreaType names. Layout is
        /// suspended during the swap, so the area lays out once, at ResumeLayout.
        /// </summary>
        private void Navigate(ControllerBase controller)
        {
            // The indexer throws KeyNotFoundException for an area type that was never registered,
            // so the null check below covers only an area registered with a null control.
            Control area = Areas[controller.View.AreaType];
            if (area == null)
            {
                throw new ApplicationException(rm.GetString("AreaNotFoundEx"));
            }

            // If view already loaded: dont recapsulate
            if (controller.View != null && controller.View.IsDisposed == false && area.Controls.Contains(controller.View))
            {
                return;
            }

            area.SuspendLayout();

            foreach (Control control in area.Controls)
            {
                ViewBase view = control as ViewBase;
                if (view is null)
                    continue;

                // Only views whose Reusable is false are disposed here. Reusable views are just
                // detached by the Clear below and can be added again later.
                if(view.Reusable == false)
                {
                    view.Dispose();
                }
            }

            // Clear detaches everything left in the area without disposing it, including reusable
            // views and any controls that are not ViewBase.
            area.Controls.Clear();

            area.Controls.Add(controller.View);
            // Dock is set after the view is added, so it fills its new parent. Bind and Focus then
            // run on a view that is already in the area.
            controller.View.Dock = DockStyle.Fill;
            controller.View.Bind();
            controller.View.Focus();

            area.ResumeLayout();
        }

        /// <summary>
        /// Reads localized strings from MainView's resources. Navigate uses it for the
        /// AreaNotFoundEx message.
        /// </summary>
        private ComponentResourceManager rm = new ComponentResourceManager(typeof(MainView));
    }
}
