/*
 * Keeps the ordered list of splitter panels owned by a split container, and keeps each panel's
 * container link, the owner's Controls and the design-time container in step with that list.
 * Inserts, replacements and removals go through the overridden Collection hooks. These set or
 * clear the panel's back-reference and then ask the owner to lay out again. BeginUpdate and
 * EndUpdate nest a counter that holds layout back until the outermost EndUpdate. A type
 * description provider wraps sited components from the container's assembly, and the wrapper swaps
 * in a stock control designer when the site cannot resolve the declared designer type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace C1.Win.C1SplitContainer
{
	// Collection of C1SplitterPanel objects for the C1SplitContainer control.
	[Editor("C1.Win.C1SplitContainer.Design.PanelCollectionEditor, C1.Win.C1SplitContainer.4.Design", typeof(UITypeEditor))]
	[ListBindable(false)]
	public class PanelCollection : Collection<C1SplitterPanel>
	{
		private C1SplitContainer _owner;
		/// <summary>
		/// Nesting depth of BeginUpdate calls; RequestLayout does nothing while this is above zero.
		/// </summary>
		private int _updateCount;

		internal PanelCollection(C1SplitContainer owner)
		{
			this._owner = owner;
		}

		#region Internals

		internal bool UpdateMode
		{
			get { return (_updateCount > 0); }
		}

		public void BeginUpdate()
		{
			_updateCount++;
		}
		public void EndUpdate()
		{
			// After two BeginUpdate calls, the first EndUpdate lowers the count from 2 to 1 and
			// returns. The second resets it to 0 and requests layout. A call at zero changes
			// nothing.
			if (_updateCount > 1)
			{
				_updateCount--;
				return;
			}
			else if (_updateCount != 0)
			{
				_updateCount = 0;
				RequestLayout();
			}
		}

		internal C1SplitContainer SplitContainer
		{
			get { return this._owner; }
		}

		#endregion

		#region Public

		// Remove and optionally disposes of all items in the collection.

		public void Clear(bool dispose)
		{
			if (dispose)
			{
				// Panels are copied out before clearing, so each one is disposed only after
				// ClearItems has detached it from the owner.
				int count = this.Count;
				if (count > 0)
				{
					C1SplitterPanel[] panels = new C1SplitterPanel[count];
					this.Items.CopyTo(panels, 0);

					this.Clear();

					for (int i = 0; i < count; i++)
					{
						panels[i].Dispose();
					}
				}
			}
			else
			{
				this.Clear();
			}
		}

		#endregion

		#region Protected

		protected override void InsertItem(int index, C1SplitterPanel panel)
		{
			if (panel == null)
			{
				throw new ArgumentNullException("panel");
			}

			// The panel is stored first, so it is already in the list when its container link is
			// set and layout runs.
			base.InsertItem(index, panel);
			panel.SetSplitContainer(this._owner);

			AddToContainer(panel);

			RequestLayout();
		}
		protected override void SetItem(int index, C1SplitterPanel panel)
		{
			if (panel == null)
			{
				throw new ArgumentNullException("panel");
			}

			// The outgoing panel is detached and taken out of the owner's Controls before the new
			// panel takes its index.
			C1SplitterPanel old = this.Items[index];
			old.SetSplitContainer(null);
			this._owner.Controls.Remove(old);

			base.SetItem(index, panel);
			panel.SetSplitContainer(this._owner);
			AddToContainer(panel);

			RequestLayout();
		}
		protected override void RemoveItem(int index)
		{
			// The panel is read before the base removal, because the index no longer refers to it
			// afterwards.
			C1SplitterPanel panel = this.Items[index];
			base.RemoveItem(index);
			panel.SetSplitContainer(null);
			this._owner.Controls.Remove(panel);

			RequestLayout();
		}
		protected override void ClearItems()
		{
			int count = this.Items.Count;
			// The copy lets every panel have its container link cleared after the base list is
			// emptied.
			C1SplitterPanel[] panels = new C1SplitterPanel[count];
			this.Items.CopyTo(panels, 0);
			base.ClearItems();

			for (int i = 0; i < count; i++)
			{
				panels[i].SetSplitContainer(null);
			}
		}

		#endregion

		#region Internal

		internal void RequestLayout()
		{
			// Layout is skipped during an update block or while the owner is initializing;
			// EndUpdate calls this again once the count returns to zero.
			if (_updateCount == 0 && !this._owner.Initializing)
			{
				this._owner.LayoutSurface();
			}
		}
		internal void AddToContainer(C1SplitterPanel panel)
		{
			// Only panels without a site are added to the owner's design container, under a unique
			// name derived from the panel's Name. Nothing happens when the owner has no container.
			if (!this._owner.Initializing && panel.Site == null)
			{
				IContainer cont = this._owner.Container;
				if (cont != null)
				{
					cont.Add(panel, ScUtil.CreateUniqueName(cont, panel.Name));
				}
			}
		}

		#endregion
	}

	#region Subclasses

	// Common implementation for TypeDescriptionProvider that adds type resolution service 
	// to the component's filter objects returned by GetTypeDescriptor call
	internal sealed class SiteAwareTypeDescriptionProvider : TypeDescriptionProvider
	{
		internal SiteAwareTypeDescriptionProvider(TypeDescriptionProvider parent) : base(parent) {}
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// Sited components from the container's assembly get the wrapping descriptor;
			// everything else gets the parent's descriptor unchanged.
			if (objectType.Assembly == typeof(C1SplitContainer).Assembly)
			{
				IComponent component = instance as IComponent;
				if (component != null && component.Site != null)
				{
					return new SiteAwareTypeDescriptor(base.GetTypeDescriptor(objectType, instance), component);
				}
			}
			return base.GetTypeDescriptor(objectType, instance);
		}
	}

	internal sealed class SiteAwareTypeDescriptor : CustomTypeDescriptor
	{
		private IServiceProvider _serviceProvider;

		// constructor is called by the SiteAwareTypeDescriptionProvider.
		// The typeResolutionService should not be accessed in the constructor since the 
		// DesignSurface.GetService can raise an exception if the service is not available.
		internal SiteAwareTypeDescriptor(ICustomTypeDescriptor parent, IComponent component)
			: base(parent)
		{
			if (component != null)
				_serviceProvider = component.Site;
		}

		public override AttributeCollection GetAttributes()
		{
			AttributeCollection attributes = base.GetAttributes();

			//strip any designer attributes whose type is
			//not found by the extender type resolution service
			List<Attribute> filtered = new List<Attribute>();
			foreach (Attribute attribute in attributes)
			{
				DesignerAttribute da = attribute as DesignerAttribute;
				// The attribute is replaced only when a resolution service exists and returns null
				// for the designer type. Without a service, the original attribute is kept.
				if (da != null && da.DesignerBaseTypeName.StartsWith("System.ComponentModel.Design.IDesigner"))
				{
					ITypeResolutionService trs = null;
					if (_serviceProvider != null)
					{
						trs = (ITypeResolutionService)_serviceProvider.GetService(typeof(ITypeResolutionService));
					}
					if (trs != null && trs.GetType(da.DesignerTypeName) == null)
					{
						DesignerAttribute replacement = new DesignerAttribute("System.Windows.Forms.Design.ControlDesigner, System.Design");
						filtered.Add(replacement);
						continue;
					}
				}
				filtered.Add(attribute);
			}

			return new AttributeCollection(filtered.ToArray());
		}
	}

	#endregion
}
