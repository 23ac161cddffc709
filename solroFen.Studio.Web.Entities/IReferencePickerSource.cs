/*
 * Implementers expose one read-only ComplexLocalAttribute; the interface declares no other
 * members.
 */
using solroFen.Studio.Core.Entities.Classes;

namespace solroFen.Studio.Web.Entities;

public interface IReferencePickerSource
{
    ComplexLocalAttribute Attribute { get; }
}
