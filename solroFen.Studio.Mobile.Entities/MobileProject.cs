/*
 * Holds the settings of one mobile project in a solution: start route, contract, workflow and
 * resource version numbers, increment-on-export switches, four timeouts, three logging flags, a
 * process name and the list of class extensions. Each setting is stored through
 * SetPersistentProperty. Classes added to ClassExtensions get the solution as their change
 * observer, and every change to that list is reported to the project's own observer. Clone copies
 * all settings into a new project and adds the same MobileClass instances again, which sends them
 * through that handler once more.
 */
using solroFen.Studio.Core.Contract;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.SolutionItems;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace solroFen.Studio.Mobile.Entities
{
    /// <summary>
    /// Repräsentiert ein Mobile Projekt innerhalb einer Solution.
    /// </summary>
    public class MobileProject : Project
    {
        private Endpoint _startRoute;
        private int _contractVersion;
        private bool _incrementContractVersionOnExport;
        private int _workflowVersion;
        private int _resourcesVersion;
        private bool _incrementResourcesVersionOnExport;
        private bool _enableRequestLogging;
        private bool _enableAnswerLogging;
        private bool _enableTimeLogging;
        /// <summary>
        /// Backing field of the ProcessName property.
        /// </summary>
        private string _projectName = string.Empty;
        /// <summary>
        /// Timeout defaults are 7 for loading the process and 120 each for database sync, document
        /// download and document upload; no unit is stated here.
        /// </summary>
        private int _loadProcessTimeout = 7;
        private int _syncDatabaseTimeout = 120;
        private int _downloadDocumentTimeout = 120;
        private int _uploadDocumentTimeout = 120;


        public ObservableCollection<MobileClass> ClassExtensions { get; } = new ObservableCollection<MobileClass>();


        public MobileProject( string id, string title, Solution solution ) : base( id, title, solution )
        {
            // The handler is attached in the constructor, so classes added later, including those
            // added by Clone, all pass through it.
            ClassExtensions.CollectionChanged += ClassExtensions_CollectionChanged;
        }


        public override string Icon => "MobileProjectIcon";


        public override IEnumerable<ProjectItem> Items => base.Items.Concat( ClassExtensions );


        public string ProcessName
        {
            get => _projectName;
            set => SetPersistentProperty( ref _projectName, value );
        }


        public Endpoint StartRoute
        {
            get => _startRoute;
            set => SetPersistentProperty( ref _startRoute, value ); 
        }


        public int ContractVersion
        {
            get => _contractVersion;
            set => SetPersistentProperty( ref _contractVersion, value );
        }


        public bool IncrementContractVersionOnExport
        {
            get => _incrementContractVersionOnExport;
            set => SetPersistentProperty( ref _incrementContractVersionOnExport, value );
        }


        public int WorkflowVersion
        {
            get => _workflowVersion;
            set => SetPersistentProperty( ref _workflowVersion, value );    
        }


        public int ResourcesVersion
        {
            get => _resourcesVersion;
            set => SetPersistentProperty( ref _resourcesVersion, value );
        }


        public bool IncrementResourcesVersionOnExport
        {
            get => _incrementResourcesVersionOnExport;
            set => SetPersistentProperty( ref _incrementResourcesVersionOnExport, value );
        }


        public int LoadProcessTimeout 
        {
            get => _loadProcessTimeout;
            set => SetPersistentProperty( ref _loadProcessTimeout, value );
        }


        public int SyncDatabaseTimeout
        {
            get => _syncDatabaseTimeout;
            set => SetPersistentProperty( ref _syncDatabaseTimeout, value );
        }

        public int DownloadDocumentTimeout
        {
            get => _downloadDocumentTimeout;
            set => SetPersistentProperty( ref _downloadDocumentTimeout, value );
        }

        public int  UploadDocumentTimeout
        {
            get => _uploadDocumentTimeout;
            set => SetPersistentProperty( ref _uploadDocumentTimeout, value );
        }

        public bool EnableRequestLogging
        {
            get => _enableRequestLogging;
            set => SetPersistentProperty( ref _enableRequestLogging, value );
        }


        public bool EnableAnswerLogging
        {
            get => _enableAnswerLogging;
            set => SetPersistentProperty( ref _enableAnswerLogging, value );
        }


        public bool EnableTimeLogging
        {
            get => _enableTimeLogging;
            set => SetPersistentProperty( ref _enableTimeLogging, value );
        }


        private void ClassExtensions_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            // NewItems is null for removals and resets, so the empty-array fallback skips the loop
            // in those cases. For example, removing a class wires nothing but still reports a
            // change below.
            foreach( MobileClass mobileClass in e.NewItems?.OfType<MobileClass>() ?? Array.Empty<MobileClass>() )
            {
                // The class is given the solution, not this project, as its observer.
                mobileClass.ChangeObserver = Solution;
            }
            // This runs for every kind of change, including removals, and does nothing while the
            // project has no observer.
            ChangeObserver?.ChangesOccurred( this );
        }


        public override object Clone()
        {
            // Name is passed as the title argument. Root, ExportDirectory and every setting field
            // of this class are copied through their setters on the clone.
            var clone = new MobileProject( Id, Name, Solution )
            {
                Root = Root,
                ExportDirectory = ExportDirectory,
                ProcessName = ProcessName,
                StartRoute = StartRoute,
                ContractVersion = ContractVersion,
                IncrementContractVersionOnExport = IncrementContractVersionOnExport,
                WorkflowVersion = WorkflowVersion,
                ResourcesVersion = ResourcesVersion,
                IncrementResourcesVersionOnExport = IncrementResourcesVersionOnExport,
                LoadProcessTimeout = LoadProcessTimeout,
                SyncDatabaseTimeout = SyncDatabaseTimeout,
                DownloadDocumentTimeout = DownloadDocumentTimeout,
                UploadDocumentTimeout = UploadDocumentTimeout,
                EnableRequestLogging = EnableRequestLogging,
                EnableAnswerLogging = EnableAnswerLogging,
                EnableTimeLogging = EnableTimeLogging,
            };

            // The same MobileClass objects are added, not copies, so the original and the clone
            // share them. Each add runs the clone's handler, which sets the class's observer to
            // the solution again.
            foreach( MobileClass mobileClass in ClassExtensions )
            {
                clone.ClassExtensions.Add( mobileClass );
            }

            return clone;
        }
    }
}
