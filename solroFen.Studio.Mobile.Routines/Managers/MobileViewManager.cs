/*
 * Applies changes to mobile views and their capabilities. A title change goes through the shared
 * item modifier. Toggling a capability sets its flag and may move a control edge onto or off it,
 * then records an undo unit that calls the same private overload with the prior flag and edge.
 */
using System;
using solroFen.Studio.Core.Contract.Services;
using solroFen.Studio.Core.Contract.Workflow;
using solroFen.Studio.Core.Entities.Undo;
using solroFen.Studio.Mobile.Contract.Managers;
using solroFen.Studio.Mobile.Entities;
using solroFen.Studio.Mobile.Routines.Properties;

namespace solroFen.Studio.Mobile.Routines.Managers;

internal class MobileViewManager : IMobileViewManager
{
	private readonly IWorkflowItemModifier _modifier;
	private readonly ITypeToNaturalLanguageConverter _typeConverter;
	private readonly IWorkflowLogger _logger;

	public MobileViewManager(IWorkflowItemModifier modifier, ITypeToNaturalLanguageConverter typeConverter, IWorkflowLogger logger)
	{
		_modifier = modifier;
		_typeConverter = typeConverter;
		_logger = logger;
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentNullException"><paramref name="mobileView" /> is <see langword="null" />.</exception>
	public void SetTitle(MobileView mobileView, string? value)
	{
		_modifier.SetValue(mobileView, nameof(MobileView.Title), value);
	}

	/// <inheritdoc />
	/// <exception cref="ArgumentException"><paramref name="capability" /> is not a child item of any workflow.</exception>
	public void SetCapabilityEnabled(Capability capability, bool enabled)
	{
		// An unchanged flag returns here, so a no-op adds no undo step or log entry.
		if (capability.IsEnabled == enabled)
		{
			return;
		}

		SetCapabilityEnabled(capability, enabled, null);
	}

	private void SetCapabilityEnabled(Capability capability, bool enabled, ControlEdge? edge)
	{
		// The prior flag and edge are captured before any change so the undo closure can restore
		// both.
		var currentEnabled = capability.IsEnabled;
		var currentEdge = capability.OutgoingControlEdge;
		var typeName = _typeConverter.Convert(capability.Parent?.GetType());
		capability.IsEnabled = enabled;
		// From the public path, edge is null, so an existing outgoing edge is detached. Undo
		// passes it back and reattaches it: enabled true with edge E, disabled with null, undo
		// calls (true, E).
		if (currentEdge != edge)
		{
			if (edge != null)
			{
				edge.StartItem = capability;
			}

			if (currentEdge != null)
			{
				currentEdge.StartItem = null;
			}
		}

		capability.Workflow.UndoManager.Add(
			new UndoUnit(Translations.SetValue, () => { SetCapabilityEnabled(capability, currentEnabled, currentEdge); }));
		_logger.Log(capability, $"Set function '{capability}' enabled on {typeName} '{capability.Parent}' from '{currentEnabled}' to '{enabled}'.");
	}
}
