/*
 * Typed collection of Recipient objects, with Add overloads for address, display name and
 * recipient type. It can also be converted into one block of unmanaged MapiRecipDesc structures
 * for MAPI interop. GetInteropRepresentation marshals every recipient, in order, into a single
 * allocation whose Handle can be passed to native code. The returned struct must be disposed to
 * destroy those structures and free the block.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;

public class RecipientCollection : CollectionBase
{
	#region Add Methods

	public void Add(Recipient value)
	{
		List.Add(value);
	}

	public void Add(string address)
	{
		this.Add(new Recipient(address));
	}

	public void Add(string address, string displayName)
	{
		this.Add(new Recipient(address, displayName));
	}

	public void Add(string address, MapiMailMessage.RecipientType recipientType)
	{
		this.Add(new Recipient(address, recipientType));
	}

	public void Add(string address, string displayName, MapiMailMessage.RecipientType recipientType)
	{
		this.Add(new Recipient(address, displayName, recipientType));
	}

	#endregion

	#region Indexer

    /// <summary>
    /// Read-only indexer that casts the stored object back to Recipient.
    /// </summary>
    public Recipient this[int index]
	{
		get
		{
			return ((Recipient)(List[index]));
		}
	}
	#endregion

    internal InteropRecipientCollection GetInteropRepresentation()
    {
        return new InteropRecipientCollection(this);
    }

    /// <summary>
    /// Owns the unmanaged recipient array until Dispose is called. It is a struct, so copies share
    /// the same handle.
    /// </summary>
    internal struct InteropRecipientCollection : IDisposable
    {
        private IntPtr _handle;
        private int _count;

        public InteropRecipientCollection(RecipientCollection outer)
        {
            // The count is captured at construction. An empty collection gives a zero handle and
            // allocates nothing.
            this._count = outer.Count;
            if (_count == 0)
            {
                _handle = IntPtr.Zero;
            }
            else
            {
                int iMarsheSize = Marshal.SizeOf(typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc));
                // Allocates count times the marshaled size. For example, 3 recipients of S bytes
                // each need 3S bytes.
                _handle = Marshal.AllocHGlobal(_count*iMarsheSize);

                long ptr = (long)_handle;
                MapiMailMessage.MAPIHelperInterop.MapiRecipDesc item;
                foreach (Recipient recip in outer)
                {
                    item = recip.GetInteropRepresentation();
                    // Passing false is right because the memory is freshly allocated and holds no
                    // earlier structure to destroy.
                    Marshal.StructureToPtr(item, (IntPtr)ptr, false);
                    ptr += iMarsheSize;
                }
            }
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        /// <summary>
        /// Destroys each marshaled structure, which frees the memory its fields own, before freeing
        /// the block. The handle and count are then reset, so a second Dispose on the same value
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_handle != IntPtr.Zero)
            {
                Type tMapiRecipDesc = typeof(MapiMailMessage.MAPIHelperInterop.MapiRecipDesc);
                int iMarsheSize = Marshal.SizeOf(tMapiRecipDesc);

                long ptr = (long)_handle;

                for (int i = 0; i < _count; i++)
                {
                    Marshal.DestroyStructure((IntPtr)ptr, tMapiRecipDesc);
                    ptr += iMarsheSize;
                }
                Marshal.FreeHGlobal(_handle);
                _handle = IntPtr.Zero;
                _count = 0;
            }
        }
    }
}
