/*
 * Static helpers that work through raw pointers on fixed memory layouts, plus two helpers that run
 * on managed arrays. Most members read or write the first 4 or 8 bytes of the structure they are
 * given, which holds a value, a stored pointer or a position. Character and byte moves sit on
 * memmove, and byte input and output sit on fgetc, fputc and ungetc. Those character and stream
 * routines treat -1 as the end-of-file mark. The class keeps no state of its own, so members can
 * be called in any order; each one touches only the memory it is handed.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	[SpecialName]
	internal unsafe static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
	{
		// Lets __ExceptionPtrCopy overwrite self with _Rhs's contents and returns self, so calls
		// can be chained like an assignment operator.
		__ExceptionPtrCopy((void*)self, (void*)_Rhs);
		return self;
	}

	internal unsafe static void* @new(ulong size, void* _Where)
	{
		// Placement form: nothing is allocated, and the caller's storage comes straight back to be
		// built in place.
		return _Where;
	}

	internal unsafe static void delete(void* pointer, void* place)
	{
	}

	internal static double hypot(double x, double y)
	{
		// Forwards to the C runtime's _hypot, which gives sqrt(x*x + y*y); for x = 3 and y = 4 the
		// result is 5.
		return _hypot(x, y);
	}

	internal unsafe static char* wmemmove(char* _S1, char* _S2, ulong _N)
	{
		// _N counts 2-byte chars, so the byte count is _N * 2; for _N = 5, memmove moves 10 bytes.
		// Because memmove is used, the ranges may overlap.
		return (char*)memmove(_S1, _S2, _N * 2u);
	}

	internal unsafe static char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
	{
		char* result;
		// A zero count skips memmove, so _First1 comes back unchanged even if either pointer is
		// invalid.
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			// Byte count is again _Count * 2, as in wmemmove, and overlapping ranges are allowed.
			result = (char*)memmove(_First1, _First2, _Count * 2u);
		}
		return result;
	}

	internal unsafe static void AssignWideChar(char* _Left, char* _Right)
	{
		*(short*)_Left = *(short*)_Right;
	}

	/// <summary>
	/// Byte version of MoveWideChars, where _Count is already a byte count.
	/// </summary>
	internal unsafe static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
	{
		sbyte* result;
		// The empty case returns _First1 without touching memory, as MoveWideChars does.
		if (_Count == 0u)
		{
			result = _First1;
		}
		else
		{
			// Here no scaling is applied, because each element is one byte.
			result = (sbyte*)memmove(_First1, _First2, _Count);
		}
		return result;
	}

	internal unsafe static void AssignByte(sbyte* _Left, sbyte* _Right)
	{
		*_Left = *_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BytesEqual(sbyte* _Left, sbyte* _Right)
	{
		// Compares the single bytes the pointers point to, not the addresses.
		return *_Left == *_Right;
	}

	internal unsafe static sbyte IntToByte(int* _Meta)
	{
		// Keeps only the low 8 bits as a signed byte; for example, 300 becomes 44 and 255 becomes
		// -1.
		return (sbyte)(*_Meta);
	}

	internal unsafe static int ByteToInt(sbyte* _Ch)
	{
		// The cast through byte maps every char to 0..255, so a stored -1 turns into 255 and can
		// never equal the -1 returned by EndOfFile.
		return (byte)(*_Ch);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IntsEqual(int* _Left, int* _Right)
	{
		return *_Left == *_Right;
	}

	internal unsafe static int NotEndOfFile(int* _Meta)
	{
		int result = *_Meta;
		// The end-of-file mark is turned into 0, so callers get a value that is not -1; any other
		// value passes through unchanged.
		if (result == -1)
		{
			result = 0;
		}
		return result;
	}

	internal static int EndOfFile()
	{
		// Same -1 that fgetc and the Try*Byte helpers below test for.
		return -1;
	}

	internal unsafe static void cdk(std._Iterator_base0* self, void* other)
	{
	}

	internal unsafe static void AttachToContainer(std._Iterator_base12* self, std._Container_base12* _Parent)
	{
		// A null parent leaves self untouched; otherwise the parent's first 8-byte field is copied
		// into self's first field.
		if (_Parent != null)
		{
			*(long*)self = *(long*)_Parent;
		}
	}

	[SpecialName]
	internal unsafe static std.ea* cdo(std.ea* self, std.ea* other)
	{
		// Returns self without copying anything from other.
		return self;
	}

	internal unsafe static void cdq(std.runtime_error* self)
	{
		// Reinterprets self as std.exception and hands it to eco; cdq, ceh, cej, cfd, cfw, cfy and
		// cgu all use this same pattern.
		eco((std.exception*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ErrorCategoriesEqual(std.error_category* self, std.error_category* _Right)
	{
		// Equality here means identity: two categories match only if they are at the same address,
		// whatever their contents.
		return self == _Right;
	}

	internal unsafe static int GetErrorCodeValue(std.error_code* self)
	{
		// The value is the first 4-byte int at the start of the structure.
		return *(int*)self;
	}

	internal unsafe static int GetErrorConditionValue(std.error_condition* self)
	{
		// Same read as GetErrorCodeValue, but on an error_condition.
		return *(int*)self;
	}

	internal unsafe static void ceh(std._System_error* self)
	{
		eco((std.exception*)self);
	}

	internal unsafe static void cej(std.system_error* self)
	{
		eco((std.exception*)self);
	}

	internal unsafe static void cfd(std.ios_base.failure* self)
	{
		eco((std.exception*)self);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryReadByte(sbyte* _Byte, _iobuf* _File)
	{
		// fgetc returns the byte as 0..255, or -1 at end of file or on error.
		int character = fgetc(_File);
		bool result;
		// On failure *_Byte is left as it was, so callers must check the result before using it.
		if (character == -1)
		{
			result = false;
		}
		else
		{
			*_Byte = (sbyte)character;
			result = true;
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryWriteByte(sbyte _Byte, _iobuf* _File)
	{
		// fputc returns -1 on failure, which becomes false.
		return fputc(_Byte, _File) != -1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TryPushBackByte(sbyte* _Byte, _iobuf* _File)
	{
		// Casting through byte first turns a negative stored byte such as -1 into 255, so ungetc
		// is not handed -1 (EOF) and the push-back is not refused for that reason.
		return ungetc((byte)(*_Byte), _File) != -1;
	}

	internal unsafe static std._Ignore* cfk(std._Ignore* self)
	{
		// Returns self unchanged.
		return self;
	}

	internal unsafe static std.eq* cfl(std.eq* self)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static std.eq* cfl(std.eq* self, std.eq* other)
	{
		return self;
	}

	internal unsafe static xsd.cxx.tree.flags* InitFlags(xsd.cxx.tree.flags* self, uint x)
	{
		*(int*)self = (int)x;
		return self;
	}

	internal unsafe static xsd.cxx.tree._type* AllocateTreeType(xsd.cxx.tree._type* i, xsd.cxx.tree.flags f, xsd.cxx.tree._type* self)
	{
		// Requests 32 bytes through the one-argument @new, not the placement form above.
		xsd.cxx.tree._type* ptr = (xsd.cxx.tree._type*)@new(32uL);
		bool constructed = false;
		xsd.cxx.tree._type* result;
		try
		{
			// When the request yields null, construction is skipped and null is returned rather
			// than calling cfo.
			if (ptr != null)
			{
				result = cfo(ptr, i, f, self);
			}
			else
			{
				result = null;
			}
			// This flag is only set once cfo returns normally, so the finally block can tell a
			// completed construction from one that threw.
			constructed = true;
		}
		finally
		{
			// If cfo threw, the 32-byte block is released before the exception spreads, so it does
			// not leak; on success ownership passes to the caller.
			if (!constructed)
			{
				delete((void*)ptr);
			}
		}
		return result;
	}

	internal unsafe static void cfw(xsd.cxx.tree._type.bad_dom_node_type* self)
	{
		eco((std.exception*)self);
	}

	internal unsafe static void cfy(xsd.cxx.tree._type.not_registered* self)
	{
		eco((std.exception*)self);
	}

	internal unsafe static xsd.cxx.tree.sequence_common.ptr* InitSequencePtr(xsd.cxx.tree.sequence_common.ptr* self, xsd.cxx.tree._type* x)
	{
		*(xsd.cxx.tree._type**)self = x;
		return self;
	}

	[SpecialName]
	internal unsafe static xsd.cxx.tree.sequence_common.ptr* InitSequencePtr(xsd.cxx.tree.sequence_common.ptr* self, xsd.cxx.tree.sequence_common.ptr* y)
	{
		*(long*)self = *(long*)y;
		*(long*)y = 0L;
		return self;
	}

	internal unsafe static xsd.cxx.tree._type* GetSequencePtrTarget(xsd.cxx.tree.sequence_common.ptr* self)
	{
		// Reads the held pointer without changing or releasing it.
		return *(xsd.cxx.tree._type**)self;
	}

	internal unsafe static xsd.cxx.tree.et* cgj(xsd.cxx.tree.et* self)
	{
		// Hands self, reinterpreted as xsd.cxx.xml.eu, to cgl and returns self.
		cgl((xsd.cxx.xml.eu*)self);
		return self;
	}

	internal unsafe static string AnsiToString(sbyte* buffer)
	{
		// Builds a managed string from the bytes up to the first zero byte.
		return new string(buffer);
	}

	internal unsafe static void cgu(dl.Status* self)
	{
		eco((std.exception*)self);
	}

	internal unsafe static Welnetix.Library.ManagedString* cgv(Welnetix.Library.ManagedString* self)
	{
		// Passes a null string to cgw; the overload below passes strBuffer instead. Both return
		// self.
		cgw(self, null);
		return self;
	}

	internal unsafe static Welnetix.Library.ManagedString* cgv(Welnetix.Library.ManagedString* self, string strBuffer)
	{
		cgw(self, strBuffer);
		return self;
	}

	internal unsafe static void cgx(Welnetix.Library.ManagedString* self)
	{
		// Forwards self to cgz.
		cgz(self);
	}

	internal unsafe static string FirstFreeName(sbyte* prefix, object[] list)
	{
		// Numbering starts at 1, so the first candidate is prefix + "01".
		int number = 1;
		string result;
		bool taken;
		do
		{
			// Below 100 the number gets two digits (7 becomes "07"); from 100 on it gets four, so
			// 100 becomes "0100" rather than "100".
			string format = (number >= 100) ? "D4" : "D2";
			string text = new string(prefix);
			result = string.Format("{0}{1}", text, number.ToString(format));
			// With no list there is nothing to clash with, so the first candidate is returned.
			if (list == null)
			{
				break;
			}
			taken = false;
			// Compares the candidate with each element's ToString text; each element must be
			// non-null. With prefix "Idx" and a list holding "Idx01" and "Idx02", the loop rejects
			// both and returns "Idx03".
			for (int index = 0; index < list.Length; index++)
			{
				if (list[index].ToString().Equals(result))
				{
					taken = true;
					break;
				}
			}
			// Increments even when the candidate is free, but the loop then ends, so result still
			// holds the free name.
			number++;
		}
		while (taken);
		return result;
	}

	internal static Welnetix.Metadata.OdxIndexGroup[] RemoveIndexGroupByName(Welnetix.Metadata.OdxIndexGroup[] list, Welnetix.Metadata.OdxIndexGroup indexGroup)
	{
		// Collects every group whose Name differs from indexGroup.Name, so all entries that share
		// the name are dropped, not just the first. Both list and indexGroup must be non-null, and
		// each Name must be non-null.
		System.Collections.Generic.List<Welnetix.Metadata.OdxIndexGroup> remaining = new System.Collections.Generic.List<Welnetix.Metadata.OdxIndexGroup>();
		int index = 0;
		// An empty list skips the loop; then remaining.Count (0) equals list.Length, and the
		// original array is returned.
		if (0 < list.Length)
		{
			do
			{
				Welnetix.Metadata.OdxIndexGroup group = list[index];
				if (!group.Name.Equals(indexGroup.Name))
				{
					remaining.Add(group);
				}
				index++;
			}
			while (index < list.Length);
		}
		Welnetix.Metadata.OdxIndexGroup[] result;
		// If nothing was removed the same array instance comes back, so callers cannot rely on
		// getting a copy; for [A, B, A] with A removed, a new array [B] is returned.
		if (remaining.Count == list.Length)
		{
			result = list;
		}
		else
		{
			result = remaining.ToArray();
		}
		return result;
	}

	internal unsafe static void chk(xsd.cxx.tree.ff* self)
	{
		// Reinterprets self as the base tree type and hands it to cfn.
		cfn((xsd.cxx.tree._type*)self);
	}

	internal unsafe static void ciq(std.eb* self)
	{
		// Calls cwt with true and a size of zero; ciu below does the same with cxd.
		cwt(self, true, 0uL);
	}

	internal unsafe static void ciu(std.em* self)
	{
		cxd(self, true, 0uL);
	}

	internal unsafe static xsd.cxx.xml.dom.ir* InitDomDocumentHolder(xsd.cxx.xml.dom.ir* self, xercesc_3_1.DOMDocument* x)
	{
		*(xercesc_3_1.DOMDocument**)self = x;
		return self;
	}

	internal unsafe static std.er* InitDomInfoHolder(std.er* self, xsd.cxx.tree._type.dom_info* _Ptr)
	{
		*(xsd.cxx.tree._type.dom_info**)self = _Ptr;
		return self;
	}

	internal unsafe static xsd.cxx.tree._type.dom_info* GetHeldDomInfo(std.er* self)
	{
		// GetHeldDomInfo and PeekHeldDomInfo read the same field and do not differ in behaviour.
		return *(xsd.cxx.tree._type.dom_info**)self;
	}

	internal unsafe static xsd.cxx.tree._type.dom_info* PeekHeldDomInfo(std.er* self)
	{
		return *(xsd.cxx.tree._type.dom_info**)self;
	}

	internal unsafe static std.it* InitIuHolder(std.it* self, std.iu* _Ptr)
	{
		*(std.iu**)self = _Ptr;
		return self;
	}

	internal unsafe static std.it* MoveIuHolder(std.it* self, std.it* _Right)
	{
		// Takes the node out of _Right and zeroes _Right before passing the node to cxw, so _Right
		// gives it up before self takes it.
		std.iu* node = *(std.iu**)_Right;
		*(long*)_Right = 0L;
		cxw(self, node);
		return self;
	}

	internal unsafe static std.iu* GetHeldIu(std.it* self)
	{
		// GetHeldIu and PeekHeldIu both return the stored pointer and leave ownership as it is.
		return *(std.iu**)self;
	}

	internal unsafe static std.iu* PeekHeldIu(std.it* self)
	{
		return *(std.iu**)self;
	}

	internal unsafe static std.bw* GetHeadNodePosition(std.iv* self, std.bw* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal unsafe static std.iw* GetNodePositionElement(std.bw* self)
	{
		// The element sits 32 bytes past the start of the node that the position points to.
		return (std.iw*)(*(byte**)self + 32);
	}

	internal unsafe static std.iw* PeekNodePositionElement(std.bw* self)
	{
		return (std.iw*)(*(byte**)self + 32);
	}

	internal unsafe static std.bw* AdvanceNodePosition(std.bw* self)
	{
		// Moving to the next node is left to dey, with the position reinterpreted as std.ml.
		dey((std.ml*)self);
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstNodePositionsDiffer(std.bx* self, std.bx* _Right)
	{
		// Two positions differ only if they hold different node addresses.
		return *(long*)self != *(long*)_Right;
	}

	internal unsafe static void cki(std.ix* self)
	{
		// Forwards self to czc.
		czc(self);
	}

	internal unsafe static std.iy* GetFirstSlotPosition(std.ix* self, std.iy* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal unsafe static std.cf* GetFirstSlotPosition(std.ix* self, std.cf* target)
	{
		*(long*)target = *(long*)self;
		return target;
	}

	internal unsafe static ulong MaxSlotCount(std.ix* self)
	{
		// 2305843009213693951 is 2^61 − 1; times the 8-byte slot step used below it still fits in
		// 64 bits.
		return 2305843009213693951uL;
	}

	internal unsafe static xsd.cxx.tree.sequence_common.ptr* GetConstSlotElement(std.cf* self)
	{
		// The position is a pointer to a slot, and each slot holds one sequence_common.ptr.
		return *(xsd.cxx.tree.sequence_common.ptr**)self;
	}

	internal unsafe static std.cf* AdvanceConstSlotPosition(std.cf* self)
	{
		*(long*)self += 8L;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstSlotPositionsDiffer(std.cf* self, std.cf* _Right)
	{
		// Positions are compared by address, as ConstNodePositionsDiffer does.
		return *(long*)self != *(long*)_Right;
	}

	internal unsafe static xsd.cxx.tree.sequence_common.ptr* GetSlotElement(std.iy* self)
	{
		// Non-const version of GetConstSlotElement, reading the same slot pointer.
		return *(xsd.cxx.tree.sequence_common.ptr**)self;
	}

	/// <summary>
	/// Same 8-byte step as AdvanceConstSlotPosition.
	/// </summary>
	internal unsafe static std.iy* AdvanceSlotPosition(std.iy* self)
	{
		*(long*)self += 8L;
		return self;
	}

	internal unsafe static Welnetix.nameType* GetOptionalName(xsd.cxx.tree.jb* self)
	{
		// The Get/Has pairs from here on share one layout: the first field is a pointer, and a
		// zero pointer means the value is absent. Get returns it without a check, so callers
		// should test Has first.
		return *(Welnetix.nameType**)self;
	}

	internal unsafe static Welnetix.nameType* PeekOptionalName(xsd.cxx.tree.jb* self)
	{
		return *(Welnetix.nameType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalName(xsd.cxx.tree.jb* self)
	{
		// Absent means a zero pointer; any non-zero value counts as present.
		return *(long*)self != 0L;
	}

	internal unsafe static xsd.cxx.tree.ey* GetOptionalEy(xsd.cxx.tree.jd* self)
	{
		return *(xsd.cxx.tree.ey**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalEy(xsd.cxx.tree.jd* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.physicalType* GetOptionalPhysical(xsd.cxx.tree.je* self)
	{
		return *(Welnetix.physicalType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalPhysical(xsd.cxx.tree.je* self)
	{
		return *(long*)self != 0L;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalJf(xsd.cxx.tree.jf* self)
	{
		// Unlike the pointer-based checks, this one looks at a single leading byte: any non-zero
		// value means present.
		return *(byte*)self != 0;
	}

	internal unsafe static Welnetix.environmentNodesType* GetOptionalEnvironmentNodes(xsd.cxx.tree.jg* self)
	{
		return *(Welnetix.environmentNodesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalEnvironmentNodes(xsd.cxx.tree.jg* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.databasesType* GetOptionalDatabases(xsd.cxx.tree.jh* self)
	{
		return *(Welnetix.databasesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalDatabases(xsd.cxx.tree.jh* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.environmentNodeTypeType* GetOptionalEnvironmentNodeType(xsd.cxx.tree.jz* self)
	{
		return *(Welnetix.environmentNodeTypeType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalEnvironmentNodeType(xsd.cxx.tree.jz* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.controller* GetOptionalController(xsd.cxx.tree.ka* self)
	{
		return *(Welnetix.controller**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalController(xsd.cxx.tree.ka* self)
	{
		// Same zero-pointer test as HasOptionalName.
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.indexGroupsType* GetOptionalIndexGroups(xsd.cxx.tree.kb* self)
	{
		return *(Welnetix.indexGroupsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexGroups(xsd.cxx.tree.kb* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.tablesType* GetOptionalTables(xsd.cxx.tree.kc* self)
	{
		return *(Welnetix.tablesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalTables(xsd.cxx.tree.kc* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.indexMaintenanceType* GetOptionalIndexMaintenance(xsd.cxx.tree.kd* self)
	{
		return *(Welnetix.indexMaintenanceType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexMaintenance(xsd.cxx.tree.kd* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.databaseSubtypeType* GetOptionalDatabaseSubtype(xsd.cxx.tree.ke* self)
	{
		return *(Welnetix.databaseSubtypeType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalDatabaseSubtype(xsd.cxx.tree.ke* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.tokenType* GetOptionalToken(xsd.cxx.tree.kf* self)
	{
		return *(Welnetix.tokenType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalToken(xsd.cxx.tree.kf* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics* GetOptionalStatistics(xsd.cxx.tree.kg* self)
	{
		return *(Welnetix.statistics**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics(xsd.cxx.tree.kg* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.prejoinedTables* GetOptionalPrejoinedTables(xsd.cxx.tree.kh* self)
	{
		return *(Welnetix.prejoinedTables**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalPrejoinedTables(xsd.cxx.tree.kh* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.tableNodesType* GetOptionalTableNodes(xsd.cxx.tree.ki* self)
	{
		return *(Welnetix.tableNodesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalTableNodes(xsd.cxx.tree.ki* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.indexesType* GetOptionalIndexes(xsd.cxx.tree.kj* self)
	{
		return *(Welnetix.indexesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexes(xsd.cxx.tree.kj* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.constraintsType* GetOptionalConstraints(xsd.cxx.tree.kk* self)
	{
		return *(Welnetix.constraintsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalConstraints(xsd.cxx.tree.kk* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.partitionsType* GetOptionalPartitions(xsd.cxx.tree.kl* self)
	{
		return *(Welnetix.partitionsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalPartitions(xsd.cxx.tree.kl* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnsType* GetOptionalColumns(xsd.cxx.tree.km* self)
	{
		return *(Welnetix.columnsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalColumns(xsd.cxx.tree.km* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.welnetixDomainType* GetOptionalWelnetixDomain(xsd.cxx.tree.kn* self)
	{
		return *(Welnetix.welnetixDomainType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalWelnetixDomain(xsd.cxx.tree.kn* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.tableTypeType* GetOptionalTableType(xsd.cxx.tree.ko* self)
	{
		return *(Welnetix.tableTypeType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalTableType(xsd.cxx.tree.ko* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.optionsType* GetOptionalOptions(xsd.cxx.tree.kp* self)
	{
		return *(Welnetix.optionsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalOptions(xsd.cxx.tree.kp* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.tableCachingTypeType* GetOptionalTableCachingType(xsd.cxx.tree.kq* self)
	{
		return *(Welnetix.tableCachingTypeType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalTableCachingType(xsd.cxx.tree.kq* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics1* GetOptionalStatistics1(xsd.cxx.tree.kr* self)
	{
		return *(Welnetix.statistics1**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics1(xsd.cxx.tree.kr* self)
	{
		return *(long*)self != 0L;
	}

	/// <summary>
	/// Same byte test as HasOptionalJf.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalKs(xsd.cxx.tree.ks* self)
	{
		// Only the first byte is tested, not an 8-byte pointer.
		return *(byte*)self != 0;
	}

	internal unsafe static Welnetix.statistics2* GetOptionalStatistics2(xsd.cxx.tree.kt* self)
	{
		return *(Welnetix.statistics2**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics2(xsd.cxx.tree.kt* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnFormatType* GetOptionalColumnFormat(xsd.cxx.tree.ku* self)
	{
		return *(Welnetix.columnFormatType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalColumnFormat(xsd.cxx.tree.ku* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnDefaultType* GetOptionalColumnDefault(xsd.cxx.tree.kv* self)
	{
		return *(Welnetix.columnDefaultType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalColumnDefault(xsd.cxx.tree.kv* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics3* GetOptionalStatistics3(xsd.cxx.tree.kw* self)
	{
		return *(Welnetix.statistics3**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics3(xsd.cxx.tree.kw* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnNodesType* GetOptionalColumnNodes(xsd.cxx.tree.kx* self)
	{
		return *(Welnetix.columnNodesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalColumnNodes(xsd.cxx.tree.kx* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnTypeType* GetOptionalColumnType(xsd.cxx.tree.ky* self)
	{
		return *(Welnetix.columnTypeType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalColumnType(xsd.cxx.tree.ky* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics4* GetOptionalStatistics4(xsd.cxx.tree.kz* self)
	{
		return *(Welnetix.statistics4**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics4(xsd.cxx.tree.kz* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.welnetixSettings* GetOptionalWelnetixSettings(xsd.cxx.tree.la* self)
	{
		return *(Welnetix.welnetixSettings**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalWelnetixSettings(xsd.cxx.tree.la* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics5* GetOptionalStatistics5(xsd.cxx.tree.lb* self)
	{
		return *(Welnetix.statistics5**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics5(xsd.cxx.tree.lb* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.indexNodesType* GetOptionalIndexNodes(xsd.cxx.tree.lc* self)
	{
		return *(Welnetix.indexNodesType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexNodes(xsd.cxx.tree.lc* self)
	{
		// A zero first field means absent, as for every other pointer holder here.
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.dataclassType* GetOptionalDataclass(xsd.cxx.tree.ld* self)
	{
		return *(Welnetix.dataclassType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalDataclass(xsd.cxx.tree.ld* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.statistics6* GetOptionalStatistics6(xsd.cxx.tree.le* self)
	{
		return *(Welnetix.statistics6**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalStatistics6(xsd.cxx.tree.le* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static xsd.cxx.tree.li* GetOptionalLi(xsd.cxx.tree.lh* self)
	{
		return *(xsd.cxx.tree.li**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalLi(xsd.cxx.tree.lh* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.columnCardinalityTypeType* GetOptionalColumnCardinalityType(xsd.cxx.tree.lk* self)
	{
		// No matching Has check is defined for this holder, so any null test is left to the
		// caller.
		return *(Welnetix.columnCardinalityTypeType**)self;
	}

	internal unsafe static Welnetix.indexOptionsType* GetOptionalIndexOptions(xsd.cxx.tree.ll* self)
	{
		// GetOptionalIndexOptions and PeekOptionalIndexOptions read the same pointer and behave
		// the same.
		return *(Welnetix.indexOptionsType**)self;
	}

	internal unsafe static Welnetix.indexOptionsType* PeekOptionalIndexOptions(xsd.cxx.tree.ll* self)
	{
		return *(Welnetix.indexOptionsType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexOptions(xsd.cxx.tree.ll* self)
	{
		return *(long*)self != 0L;
	}

	internal unsafe static Welnetix.indexStateType* GetOptionalIndexState(xsd.cxx.tree.lm* self)
	{
		return *(Welnetix.indexStateType**)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalIndexState(xsd.cxx.tree.lm* self)
	{
		// A zero first field means the index state is absent, as for the holders above.
		return *(long*)self != 0L;
	}
}
