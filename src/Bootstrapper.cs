/*
 * Wires the application together. Constructing it hooks the WPF App's startup, exit and
 * unhandled-exception events, then builds one Autofac container holding every task, service, view
 * model and view. Building that container starts the IStartable tasks at once. When Startup later
 * fires, the screen-name index of view models is handed to ViewModelLocator and ShellManager
 * displays the first window from the startup arguments. All state is static, so the container
 * lives for the whole process.
 */
using Autofac;
using Autofac.Features.Indexed;
using Eveditor.Bootstrapping;
using Eveditor.Model;
using Eveditor.Services;
using Eveditor.View;
using Eveditor.ViewModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Eveditor
{
    public class Bootstrapper
    {
        /// <summary>
        /// Set once by Configure and read by OnStartup. Components resolved directly from this root
        /// share one instance for each InstancePerLifetimeScope registration.
        /// </summary>
        static Autofac.IContainer container;

        /// <summary>
        /// Construction does all the wiring. The handlers and the container are static, so
        /// constructing a second time subscribes the handlers again and replaces the container.
        /// </summary>
        public Bootstrapper()
        {
            Initialize();
        }

        public static App Application { get; set; }

        static void Initialize()
        {
            // Needs the WPF application object to exist already and to be of type App; otherwise
            // the cast throws before any handler is attached.
            Application = (App)App.Current;

            Application.Startup += OnStartup;
            Application.DispatcherUnhandledException += OnUnhandledException;
            Application.Exit += OnExit;

            // Runs after the events are hooked. Building the container here also starts the
            // IStartable tasks on this same thread.
            Configure();
        }

        static void Configure()
        {
            var builder = new ContainerBuilder();

            /* Tasks */
            builder.RegisterType<InitializeDispatcherHelperTask>().As<IStartable>().SingleInstance();
            // Each task is registered as IStartable, which Autofac starts when the container is
            // built. Single-instance keeps the started object held by the container, so
            // ElevationService stays subscribed to the messenger.
            builder.RegisterType<CheckForUpdateTask>().As<IStartable>().SingleInstance();
            builder.RegisterType<ElevationService>().As<IStartable>().SingleInstance();

            /* Services */
            builder.RegisterType<UpdateCheckService>().AsSelf();
            // The shared default messenger is exposed under its concrete type, which is the type
            // ElevationService takes in its constructor.
            builder.RegisterInstance(Messenger.Default).As<Messenger>().SingleInstance();
            builder.RegisterType<ShellManager>().AsSelf().InstancePerLifetimeScope();
            // The two accessors point at the standard registry homes of per-user and machine-wide
            // environment variables, and each is keyed by a scope object. EnvironmentScope has no
            // equality override, so lookups match the static User, System and Process instances by
            // reference.
            builder.Register(c => new RegistryAccessor(Registry.CurrentUser, "Environment")).Keyed<IRegistryAccessor>(EnvironmentScope.User);
            builder.Register(c => new RegistryAccessor(Registry.LocalMachine, @"System\CurrentControlSet\Control\Session Manager\Environment")).Keyed<IRegistryAccessor>(EnvironmentScope.System);
            // Each registry repository is built by hand so that it gets the accessor carrying the
            // same key as its own scope. The process repository is left to plain constructor
            // resolution.
            builder.Register(c => new RegistryVariableRepository(EnvironmentScope.User, c.Resolve<VariableValidator>(), c.ResolveKeyed<IRegistryAccessor>(EnvironmentScope.User))).Keyed<IVariableRepository>(EnvironmentScope.User).InstancePerLifetimeScope();
            builder.Register(c => new RegistryVariableRepository(EnvironmentScope.System, c.Resolve<VariableValidator>(), c.ResolveKeyed<IRegistryAccessor>(EnvironmentScope.System))).Keyed<IVariableRepository>(EnvironmentScope.System).InstancePerLifetimeScope();
            builder.RegisterType<ProcessVariableRepository>().Keyed<IVariableRepository>(EnvironmentScope.Process);
            builder.RegisterType<VariableValidator>().AsSelf();
            builder.RegisterType<ComputedVariableProvider>().AsSelf();

            /* Common ViewModels */
            builder.RegisterType<VariableEditorViewModel>().As<IVariableEditor>();
            builder.RegisterType<VariableListViewModel>().As<IVariableList>();
            builder.RegisterType<PathEditorViewModel>().As<IPathEditor>();

            /* ViewModels */
            builder.RegisterType<AboutViewModel>().Named<ViewModelBase>(Wellknown.Screens.About).InstancePerLifetimeScope();
            builder.RegisterType<SettingsViewModel>().Named<ViewModelBase>(Wellknown.Screens.Settings).InstancePerLifetimeScope();
            // The same view-model type is registered under two screen names, and each registration
            // fixes the EnvironmentScope constructor argument. This lets one class serve both the
            // user and the system screens; the path managers below follow the same pattern.
            builder.RegisterType<VariablesManagerViewModel>().Named<ViewModelBase>(Wellknown.Screens.UserVariables).WithParameter(new TypedParameter(typeof(EnvironmentScope), EnvironmentScope.User)).InstancePerLifetimeScope();
            builder.RegisterType<VariablesManagerViewModel>().Named<ViewModelBase>(Wellknown.Screens.SystemVariables).WithParameter(new TypedParameter(typeof(EnvironmentScope), EnvironmentScope.System)).InstancePerLifetimeScope();
            builder.RegisterType<ShellViewModel>().Named<ViewModelBase>(Wellknown.Screens.Shell).InstancePerLifetimeScope();
            builder.RegisterType<PathManagerViewModel>().Named<ViewModelBase>(Wellknown.Screens.SystemPathEditor).WithParameter(new TypedParameter(typeof(EnvironmentScope), EnvironmentScope.System)).InstancePerLifetimeScope();
            builder.RegisterType<PathManagerViewModel>().Named<ViewModelBase>(Wellknown.Screens.UserPathEditor).WithParameter(new TypedParameter(typeof(EnvironmentScope), EnvironmentScope.User)).InstancePerLifetimeScope();

            /* Views */
            builder.RegisterType<Shell>().InstancePerLifetimeScope();
            // Views are named with the same screen strings as their view models, so one screen
            // name resolves both a Control and its ViewModelBase.
            builder.RegisterType<AboutView>().Named<Control>(Wellknown.Screens.About).InstancePerLifetimeScope();
            builder.RegisterType<View.SettingsView>().Named<Control>(Wellknown.Screens.Settings).InstancePerLifetimeScope();
            builder.RegisterType<UserVariablesManagerView>().Named<Control>(Wellknown.Screens.UserVariables).InstancePerLifetimeScope();
            builder.RegisterType<SystemVariablesManagerView>().Named<Control>(Wellknown.Screens.SystemVariables).InstancePerLifetimeScope();
            builder.RegisterType<SystemPathManagerView>().Named<Control>(Wellknown.Screens.SystemPathEditor).InstancePerLifetimeScope();
            builder.RegisterType<UserPathManagerView>().Named<Control>(Wellknown.Screens.UserPathEditor).InstancePerLifetimeScope();

            container = builder.Build();
        }

        static void OnStartup(object sender, StartupEventArgs e)
        {
            // The locator receives a name-keyed index rather than instances, so each view model is
            // created only when its screen name is first looked up. This happens before the shell
            // is displayed.
            ViewModelLocator.Initialize(container.Resolve<IIndex<string, ViewModelBase>>());

            var shell = container.Resolve<ShellManager>();
            // The startup arguments go to ShellManager. They carry the command line, including the
            // screen argument that an elevated restart passes.
            shell.Display(e);
        }

        static void OnExit(object sender, EventArgs e)
        {
        }

        static void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
        }
    }
}
