/*
 * Keeps an in-memory list of external classes read through the cache manager and links them to the
 * solution's domain classes. InitializeAsync and LoadClassesAsync both hand their loaded classes
 * to one core routine. That routine merges the new list into the existing one by name, keeping
 * existing ExternalClass objects and copying fields into them. It then walks every domain class
 * and attribute to set the external class, external attribute, reference class and back reference.
 * A SolutionClosedMessage empties the list and clears the cache, and fetching is passed straight
 * to the cache manager.
 */
using solroFen.Studio.Core.Contract.Internal.Classes;
using solroFen.Studio.Core.Contract.Messages;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Entities;
using solroFen.Studio.Core.Entities.Domain;
using solroFen.Studio.Core.Entities.External;
using solroFen.Studio.Core.Entities.SolutionItems;
using solroFen.Studio.InformationService.Contract;

namespace solroFen.Studio.InformationService.ClassManagement
{
    public class ExternalClassManager : IExternalClassManager
    {
        private readonly ICacheManager _cacheManager;
        /// <summary>
        /// Merged in place: matched classes keep their position and object, new ones are appended,
        /// and stale ones are removed.
        /// </summary>
        private readonly List<ExternalClass> _externalClasses = new List<ExternalClass>();

        public ExternalClassManager(ICacheManager cacheManager, IMessageBroker messageBroker)
        {
            _cacheManager = cacheManager;
            // The subscription is made once here, so closing a solution clears the list for the
            // lifetime of this instance.
            messageBroker.Subscribe<SolutionClosedMessage>(SolutionClosed);
        }

        public async Task InitializeAsync(Solution solution)
        {
            var data = await _cacheManager.LoadCacheAsync(solution);
            await LoadClassesAsyncCore(solution, data.Classes);
        }

        public async Task LoadClassesAsync(Solution solution)
        {
            var data = await _cacheManager.LoadClassesAsync(solution);
            await LoadClassesAsyncCore(solution, data.Classes);
        }

        private async Task LoadClassesAsyncCore(Solution solution, ExternalClass[] externalClass)
        {
            // Forces the merge and the domain linking to run as a continuation instead of inline
            // in the caller.
            await Task.Yield();

            // The merge must come first, because the linking step looks classes up in
            // _externalClasses.
            UpdateExternalClasses(externalClass);
            AssignExternalClassesToDomainClasses(solution);
        }

        private void SolutionClosed(SolutionClosedMessage message)
        {
            _externalClasses.Clear();
            _cacheManager.ClearCache();
        }

        public IEnumerable<ExternalClass> GetExternalClasses()
        {
            // Returns a fresh copy, so callers enumerating it are not affected by a later merge.
            return [.. _externalClasses];
        }

        private void UpdateExternalClasses(IEnumerable<ExternalClass> currentClasses)
        {
            //remove classes that are not in the currentClasses list
            var classesToRemove = _externalClasses.ToList();

            // This query is deferred but is evaluated by the ToArray below before anything is
            // added, so it sees only the classes held before this merge.
            var existingClassNames = _externalClasses.Select(d => d.Name);

            //update classes that are already in the _externalClasses list
            var classesToUpdate = currentClasses
                .Where(c => existingClassNames.Contains(c.Name))
                .ToArray();

            //add new classes
            var classesToAdd = currentClasses.Except(classesToUpdate).ToArray();

            // Example: held {A, B}, incoming {B, C}. B's fields are copied into the held B, C is
            // appended, and A is removed. Except compares with the type's default equality, so
            // incoming objects not picked for update are added.
            foreach (var classToUpdate in classesToUpdate)
            {
                //we can remove the matched class from the list
                var match = _externalClasses.FirstOrDefault(d => d.Name == classToUpdate.Name);

                if (match != null)
                {
                    // Taking the match off the removal list is what keeps it in _externalClasses.
                    classesToRemove.Remove(match);
                    UpdateClass(match, classToUpdate);
                }
            }

            //add new classes to the _externalClasses list
            foreach (var match in classesToAdd)
            {
                _externalClasses.Add(match);
            }

            //remove classes that are not in the currentClasses list
            foreach (var match in classesToRemove.ToArray())
            {
                // Removal runs last and only touches objects held before the merge, so newly added
                // classes are never removed here.
                _externalClasses.Remove(match);
            }
        }

        /// <summary>
        /// Applies the same three-way merge to attributes. Name is never copied because it is the
        /// match key.
        /// </summary>
        private void UpdateClass(ExternalClass existingClass, ExternalClass classToUpdate)
        {
            var attributesToRemove = existingClass.Attributes.ToList();

            var existingAttributeNames = existingClass.Attributes.Select(d => d.Name);

            var attributesToUpdate = classToUpdate.Attributes
                .Where(c => existingAttributeNames.Contains(c.Name))
                .ToArray();

            var attributesToAdd = classToUpdate.Attributes.Except(attributesToUpdate).ToArray();

            existingClass.PrintName = classToUpdate.PrintName;

            foreach (var attributeToUpdate in attributesToUpdate)
            {
                //we can remove the matched attribute from the list
                var match = existingClass.Attributes.FirstOrDefault(a => a.Name == attributeToUpdate.Name);

                if (match != null)
                {
                    // Both steps act on the same existing attribute object, so their order does
                    // not change the result.
                    UpdateAttribute(match, attributeToUpdate);
                    attributesToRemove.Remove(match);
                }
            }

            //add new attributes to the existing class
            foreach (var match in attributesToAdd)
            {
                existingClass.Attributes.Add(match);
            }

            //remove attributes that are not in the currentAttributes list
            foreach (var match in attributesToRemove.ToArray())
            {
                existingClass.Attributes.Remove(match);
            }
        }

        /// <summary>
        /// Copies every field shown except Name, so the existing attribute object keeps its
        /// identity.
        /// </summary>
        private void UpdateAttribute(ExternalAttribute existingAttribute, ExternalAttribute attributeToUpdate)
        {
            existingAttribute.ReferenceClassName = attributeToUpdate.ReferenceClassName;
            existingAttribute.BackReferenceName = attributeToUpdate.BackReferenceName;
            existingAttribute.AttributeType = attributeToUpdate.AttributeType;
            existingAttribute.PrintName = attributeToUpdate.PrintName;
            existingAttribute.IsTemporary = attributeToUpdate.IsTemporary;
            existingAttribute.IsNullable = attributeToUpdate.IsNullable;
            existingAttribute.Length = attributeToUpdate.Length;
            existingAttribute.Precision = attributeToUpdate.Precision;
            existingAttribute.DataSemantic = attributeToUpdate.DataSemantic;
        }

        /// <summary>
        /// Each attribute is linked to its external attribute first, because the reference and
        /// back-reference steps read ExternalAttribute.
        /// </summary>
        void AssignExternalClassesToDomainClasses(Solution solution)
        {
            var domainClasses = solution.Classes;

            foreach (var domainClass in domainClasses)
            {
                AssignExternalClassToDomainClass(domainClass);

                var domainAttributes = domainClass.Attributes;

                foreach (var domainAttribute in domainAttributes)
                {
                    UpdateDomainAttribute(domainClass, domainAttribute);
                    UpdateReferenceClass(domainAttribute, solution);
                    UpdateBackReference(domainAttribute, solution);
                }
            }
        }

        void AssignExternalClassToDomainClass(DomainClass domainClass)
        {
            // With no class of the same name this yields null, which clears any earlier link.
            var externalClass = _externalClasses.FirstOrDefault(dc => dc.Name == domainClass.Name);

            domainClass.ExternalClass = externalClass;
        }

        void UpdateDomainAttribute(DomainClass domainClass, DomainAttribute domainAttribute)
        {
            // Null when the domain class has no external class or that class has no attribute of
            // this name.
            var externalAttribute = domainClass.ExternalClass?.Attributes
                .FirstOrDefault(da => da.Name == domainAttribute.Name);

            domainAttribute.ExternalAttribute = externalAttribute;
        }

        void UpdateReferenceClass(DomainAttribute domainAttribute, Solution solution)
        {
            var referenceClassName = domainAttribute.ExternalAttribute?.ReferenceClassName;

            var baseClassNames =
                domainAttribute.ReferenceClass?.ExternalClass?.BaseClasses.Select(b => b.Name) ??
                Array.Empty<string>();

            // If the external reference names a base class of the current reference class, the
            // current reference class is left as it is.
            if (baseClassNames.Contains(referenceClassName)) return;

            //if the reference class was renamed, update it
            var referenceClass = solution
                .Classes
                .FirstOrDefault(c => c.Name == domainAttribute.ExternalAttribute?.ReferenceClassName);

            // Without a domain class of that name, the existing ReferenceClass is kept rather than
            // cleared.
            if (referenceClass == null) return;

            domainAttribute.ReferenceClass = referenceClass;
        }

        void UpdateBackReference(DomainAttribute domainAttribute, Solution solution)
        {
            // The class is looked up by the external reference name, independently of the
            // ReferenceClass set in the step before.
            var referenceClass = solution
                .Classes
                .FirstOrDefault(c => c.Name == domainAttribute.ExternalAttribute?.ReferenceClassName);

            if (referenceClass == null) return;

            var backReferenceClass = referenceClass.Attributes
                .FirstOrDefault(a => a.Name == domainAttribute.ExternalAttribute?.BackReferenceName);

            // With no matching attribute on that class, the previous BackReference stays.
            if (backReferenceClass == null) return;

            domainAttribute.BackReference = backReferenceClass;
        }

        public async Task<FetchClassesResult> FetchClassesAsync(Solution solution, CancellationToken token, IProgress<double> progress)
        {
            return await _cacheManager.FetchClassesAsync(solution, token, progress);
        }
    }
}
