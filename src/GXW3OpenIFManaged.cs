/*
 * Converts connection records, call IDs, library-update error lists and product lists between
 * managed structs and packed native memory, and owns one native wrapper object for its lifetime.
 * Each copy helper works on raw byte offsets, not on struct fields, so every offset here must
 * match the native layout exactly. The write path and the read path for connection info use the
 * same offsets and must be changed together. The constructor allocates and sets up the native
 * wrapper, and Dispose tears it down. The copy helpers never free the buffers their callers pass
 * in, only the temporary strings they allocate themselves.
 */
namespace GalleRex.FA.PLC {
    
    internal partial class GXW3OpenIFManaged : IGXW3OpenIFManaged, System.IDisposable {
        
        /// <summary>
        /// Native object created in the constructor. It is null if allocation returned null and
        /// after Dispose(true), and Dispose checks for null, so disposing twice does nothing the
        /// second time.
        /// </summary>
        protected unsafe GXW3OpenIFNative* m_pNativeWrapper;
        
        /// <summary>
        /// Copies exactly 32 bytes from callID into callIDNative and ignores any elements past 32.
        /// If callID holds fewer than 32 elements, an IndexOutOfRangeException is thrown after the
        /// earlier bytes are already written. The caller must supply 32 writable native bytes.
        /// </summary>
        protected unsafe void CopyManagedIdToNative(byte[] callID, byte* callIDNative) {
            int index = 0;
            do {
                callIDNative[index] = callID[index];
                index = index + 1;
            }
            while (index < 32);
        }
        
        /// <summary>
        /// Reverse of CopyManagedIdToNative. It overwrites the first 32 elements of the existing
        /// callID array in place rather than allocating one, so the caller must pass an array of at
        /// least 32 bytes.
        /// </summary>
        protected unsafe void CopyNativeIdToManaged(byte* callIDNative, byte[] callID) {
            int index = 0;
            do {
                callID[index] = callIDNative[index];
                index = index + 1;
            }
            while (index < 32);
        }
        
        /// <summary>
        /// Writes every ConnectionInfo field into the native record at fixed byte offsets with no
        /// padding, so the ushort at 52 is followed directly by an int at 54. The signed casts keep
        /// bit patterns in the default unchecked context: a subID of 4294967295 is stored as the
        /// int -1, and CopyNativeConnectionToManaged turns it back into 4294967295.
        /// </summary>
        protected unsafe void CopyManagedConnectionToNative(ConnectionInfo connectionInfo, _ST_CONNECTION_INFO* connectionInfoNative) {
            // StringToHGlobalAuto's encoding: a string is read up to its terminator, not past it.
            System.Text.Encoding autoEncoding = System.OperatingSystem.IsWindows() ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8;
            *((long*)connectionInfoNative) = (long)connectionInfo.connectionID.mainID;
            *((int*)((long)connectionInfoNative + 8)) = (int)connectionInfo.connectionID.subID0;
            *((int*)((long)connectionInfoNative + 12)) = (int)connectionInfo.connectionID.subID1;
            *((int*)((long)connectionInfoNative + 16)) = (int)connectionInfo.connectionID.subID2;
            *((int*)((long)connectionInfoNative + 20)) = (int)connectionInfo.connectionID.subID3;
            *((int*)((long)connectionInfoNative + 24)) = (int)connectionInfo.connectionID.subID4;
            *((int*)((long)connectionInfoNative + 28)) = (int)connectionInfo.connectionID.subID5;
            *((int*)((long)connectionInfoNative + 32)) = (int)connectionInfo.connectionID.subID6;
            *((int*)((long)connectionInfoNative + 36)) = (int)connectionInfo.connectionID.subID7;
            *((int*)((long)connectionInfoNative + 40)) = (int)connectionInfo.connectionID.subID8;
            *((int*)((long)connectionInfoNative + 44)) = (int)connectionInfo.connectionID.subID9;
            *((ushort*)((long)connectionInfoNative + 48)) = connectionInfo.connectionCommonData.cpuSeries;
            *((ushort*)((long)connectionInfoNative + 50)) = connectionInfo.connectionCommonData.aboutCpuType;
            *((ushort*)((long)connectionInfoNative + 52)) = connectionInfo.connectionCommonData.compIF;
            *((int*)((long)connectionInfoNative + 54)) = connectionInfo.connectionCommonData.portType;
            *((int*)((long)connectionInfoNative + 58)) = connectionInfo.connectionCommonData.macMode;
            *((int*)((long)connectionInfoNative + 62)) = connectionInfo.connectionCommonData.compCom;
            *((int*)((long)connectionInfoNative + 66)) = connectionInfo.connectionCommonData.compBoard;
            *((int*)((long)connectionInfoNative + 70)) = connectionInfo.connectionCommonData.compBaudRate;
            *((int*)((long)connectionInfoNative + 74)) = connectionInfo.connectionCommonData.compSSCChNo;
            *((int*)((long)connectionInfoNative + 78)) = connectionInfo.connectionCommonData.compNetwork;
            *((int*)((long)connectionInfoNative + 82)) = connectionInfo.connectionCommonData.compStation;
            *((int*)((long)connectionInfoNative + 86)) = connectionInfo.connectionCommonData.etherPrtcl;
            *((int*)((long)connectionInfoNative + 90)) = connectionInfo.connectionCommonData.boardType;
            *((ushort*)((long)connectionInfoNative + 94)) = connectionInfo.connectionCommonData.PCIF;
            *((int*)((long)connectionInfoNative + 96)) = connectionInfo.connectionCommonData.cpuMode;
            *((int*)((long)connectionInfoNative + 100)) = connectionInfo.connectionCommonData.PCNetwork;
            *((int*)((long)connectionInfoNative + 104)) = connectionInfo.connectionCommonData.PCStation;
            *((ushort*)((long)connectionInfoNative + 108)) = connectionInfo.connectionCommonData.PCUnit;
            *((int*)((long)connectionInfoNative + 110)) = connectionInfo.connectionCommonData.PCParity;
            *((int*)((long)connectionInfoNative + 114)) = connectionInfo.connectionCommonData.PCSumCheck;
            *((int*)((long)connectionInfoNative + 118)) = connectionInfo.connectionCommonData.PCIPAddrType;
            {
                int ipIndex = 0;
                // IPAddr must hold at least four elements. Its four ints fill offsets 122 to 137
                // and end exactly where the host block starts.
                int[] ipAddr = connectionInfo.connectionCommonData.IPAddr;
                int* ipAddrTarget = (int*)((long)connectionInfoNative + 122);
                do {
                    *ipAddrTarget = ipAddr[ipIndex];
                    ipIndex = ipIndex + 1;
                    ipAddrTarget = (int*)((long)ipAddrTarget + 4);
                }
                while (ipIndex < 4);
                // StringToHGlobalAuto yields UTF-16 on Windows, so 100 bytes is 50 chars. The
                // block lies at offsets 138 to 337, which leaves room for 100 chars, but only the
                // first 100 bytes at most are written.
                System.IntPtr hostPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(connectionInfo.connectionCommonData.host);
                Module1.memcpy_s(((void*)((long)connectionInfoNative + 138)), 100, hostPtr.ToPointer(), (ulong)System.Math.Min(100, autoEncoding.GetByteCount(connectionInfo.connectionCommonData.host + "\0")));
                // Freed right after the copy, because the native record now holds its own bytes
                // and nothing keeps this pointer.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(hostPtr);
            }
            *((int*)((long)connectionInfoNative + 338)) = connectionInfo.connectionCommonData.portNo;
            *((int*)((long)connectionInfoNative + 342)) = connectionInfo.connectionCommonData.etherPortType;
            *((int*)((long)connectionInfoNative + 346)) = connectionInfo.connectionCommonData.etherNetNo;
            *((int*)((long)connectionInfoNative + 350)) = connectionInfo.connectionCommonData.etherStaNo;
            *((int*)((long)connectionInfoNative + 354)) = connectionInfo.connectionCommonData.paramCnv;
            *((int*)((long)connectionInfoNative + 358)) = connectionInfo.connectionCommonData.A6TELCnv;
            *((ushort*)((long)connectionInfoNative + 362)) = connectionInfo.connectionCommonData.netKind;
            *((ushort*)((long)connectionInfoNative + 364)) = connectionInfo.connectionCommonData.netKind2;
            *((int*)((long)connectionInfoNative + 366)) = connectionInfo.connectionCommonData.netStartIO;
            *((int*)((long)connectionInfoNative + 370)) = connectionInfo.connectionCommonData.netStartIO2;
            *((int*)((long)connectionInfoNative + 374)) = connectionInfo.connectionCommonData.netNetwork;
            *((int*)((long)connectionInfoNative + 378)) = connectionInfo.connectionCommonData.netStation;
            *((int*)((long)connectionInfoNative + 382)) = connectionInfo.connectionCommonData.net2Network;
            *((int*)((long)connectionInfoNative + 386)) = connectionInfo.connectionCommonData.net2Station;
            *((int*)((long)connectionInfoNative + 390)) = connectionInfo.connectionCommonData.multiCpuStatus;
            *((int*)((long)connectionInfoNative + 394)) = connectionInfo.connectionCommonData.multiCpuNum;
            *((int*)((long)connectionInfoNative + 398)) = connectionInfo.connectionCommonData.timeSelfSta;
            *((int*)((long)connectionInfoNative + 402)) = connectionInfo.connectionCommonData.dlgOpenMode;
            *((int*)((long)connectionInfoNative + 406)) = connectionInfo.connectionCommonData.retryTimes;
            *((int*)((long)connectionInfoNative + 410)) = connectionInfo.connectionCommonData.gotMode;
            *((int*)((long)connectionInfoNative + 414)) = connectionInfo.connectionCommonData.serialSetupParity;
            *((int*)((long)connectionInfoNative + 418)) = connectionInfo.connectionCommonData.serialSetupDataBits;
            *((int*)((long)connectionInfoNative + 422)) = connectionInfo.connectionCommonData.serialSetupStopBits;
            *((int*)((long)connectionInfoNative + 426)) = connectionInfo.connectionCommonData.etherTimeout;
            *((int*)((long)connectionInfoNative + 430)) = connectionInfo.connectionCommonData.redundantCpuStatus;
            *((int*)((long)connectionInfoNative + 434)) = connectionInfo.connectionCommonData.redundantCpuMode;
            *((int*)((long)connectionInfoNative + 438)) = connectionInfo.connectionCommonData.GOTF900TransparentMode;
            *((int*)((long)connectionInfoNative + 442)) = connectionInfo.connectionCommonData.GOT1000TransparentMode;
            *((int*)((long)connectionInfoNative + 446)) = connectionInfo.connectionCommonData.GOT1000TransparentMode_FX;
            *((ushort*)((long)connectionInfoNative + 450)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.year;
            *((ushort*)((long)connectionInfoNative + 452)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.month;
            *((ushort*)((long)connectionInfoNative + 454)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.dayOfWeek;
            *((ushort*)((long)connectionInfoNative + 456)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.day;
            *((ushort*)((long)connectionInfoNative + 458)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.hour;
            *((ushort*)((long)connectionInfoNative + 460)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.minute;
            *((ushort*)((long)connectionInfoNative + 462)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.second;
            *((ushort*)((long)connectionInfoNative + 464)) = connectionInfo.connectionProperty.propertyBin.lastUpdate.milliseconds;
            *((int*)((long)connectionInfoNative + 466)) = connectionInfo.connectionProperty.propertyBin.activeRoute;
            *((int*)((long)connectionInfoNative + 470)) = connectionInfo.connectionProperty.propertyBin.systemImageID;
            *((int*)((long)connectionInfoNative + 474)) = connectionInfo.connectionProperty.propertyBin.relayStationCpuSeries;
            *((int*)((long)connectionInfoNative + 478)) = connectionInfo.connectionProperty.propertyBin.targetStationCpuSeries;
            // When propertyStrArray is null, all 11 property slots are left untouched, so a reused
            // native record keeps its earlier strings. Otherwise the array must have at least 11
            // elements.
            if ((null != connectionInfo.connectionProperty.propertyStrArray)) {
                int propertyIndex = 0;
                byte* propertyTarget = ((byte*)((long)connectionInfoNative + 482));
                do {
                    System.IntPtr propertyPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(connectionInfo.connectionProperty.propertyStrArray[propertyIndex]);
                    // At most 256 of each slot's 512 bytes are written, which is 128 UTF-16 chars.
                    Module1.memcpy_s(propertyTarget, 256, propertyPtr.ToPointer(), (ulong)System.Math.Min(256, autoEncoding.GetByteCount(connectionInfo.connectionProperty.propertyStrArray[propertyIndex] + "\0")));
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(propertyPtr);
                    propertyIndex = propertyIndex + 1;
                    // Slots are 512 bytes apart. Slot 0 starts at 482 and slot 10 at 482 + 10 *
                    // 512 = 5602, so the record extends to at least byte 6113.
                    propertyTarget = propertyTarget + 512;
                }
                while (propertyIndex < 11);
            }
        }

        /// <summary>
        /// Mirror of CopyManagedConnectionToNative: reads each field back from the same offset. IPAddr
        /// becomes a new int[4], propertyStrArray a new string[11], and the host and property strings
        /// are read up to their terminators.
        /// </summary>
        protected unsafe void CopyNativeConnectionToManaged(_ST_CONNECTION_INFO* connectionInfoNative, ref ConnectionInfo connectionInfo) {
            // The base address is taken once as a long, so each field below is read at base plus
            // the same offset the write path uses.
            long native = (long)connectionInfoNative;
            // These ref locals point into the caller's struct, so assignments through them update
            // connectionInfo itself. Copying the nested structs into ordinary locals would leave
            // the caller's value unchanged.
            ref ObjID connectionID = ref connectionInfo.connectionID;
            ref ConnectionCommonData common = ref connectionInfo.connectionCommonData;
            ref ConnectionPropertyBin propertyBin = ref connectionInfo.connectionProperty.propertyBin;
            ref UpdateTime lastUpdate = ref propertyBin.lastUpdate;
            connectionID.mainID = (ulong)*((long*)native);
            connectionID.subID0 = (uint)*((int*)(native + 8));
            connectionID.subID1 = (uint)*((int*)(native + 12));
            connectionID.subID2 = (uint)*((int*)(native + 16));
            connectionID.subID3 = (uint)*((int*)(native + 20));
            connectionID.subID4 = (uint)*((int*)(native + 24));
            connectionID.subID5 = (uint)*((int*)(native + 28));
            connectionID.subID6 = (uint)*((int*)(native + 32));
            connectionID.subID7 = (uint)*((int*)(native + 36));
            connectionID.subID8 = (uint)*((int*)(native + 40));
            connectionID.subID9 = (uint)*((int*)(native + 44));
            common.cpuSeries = *((ushort*)(native + 48));
            common.aboutCpuType = *((ushort*)(native + 50));
            common.compIF = *((ushort*)(native + 52));
            common.portType = *((int*)(native + 54));
            common.macMode = *((int*)(native + 58));
            common.compCom = *((int*)(native + 62));
            common.compBoard = *((int*)(native + 66));
            common.compBaudRate = *((int*)(native + 70));
            common.compSSCChNo = *((int*)(native + 74));
            common.compNetwork = *((int*)(native + 78));
            common.compStation = *((int*)(native + 82));
            common.etherPrtcl = *((int*)(native + 86));
            common.boardType = *((int*)(native + 90));
            common.PCIF = *((ushort*)(native + 94));
            common.cpuMode = *((int*)(native + 96));
            common.PCNetwork = *((int*)(native + 100));
            common.PCStation = *((int*)(native + 104));
            common.PCUnit = *((ushort*)(native + 108));
            common.PCParity = *((int*)(native + 110));
            common.PCSumCheck = *((int*)(native + 114));
            common.PCIPAddrType = *((int*)(native + 118));
            // A fresh array replaces whatever array the caller supplied, so other references to
            // the old IPAddr array do not see the new values.
            common.IPAddr = new int[4];
            int ipIndex = 0;
            do {
                common.IPAddr[ipIndex] = *((int*)(native + 122 + ipIndex * 4));
                ipIndex = ipIndex + 1;
            }
            while (ipIndex < 4);
            common.host = System.Runtime.InteropServices.Marshal.PtrToStringAuto(new System.IntPtr(native + 138));
            common.portNo = *((int*)(native + 338));
            common.etherPortType = *((int*)(native + 342));
            common.etherNetNo = *((int*)(native + 346));
            common.etherStaNo = *((int*)(native + 350));
            common.paramCnv = *((int*)(native + 354));
            common.A6TELCnv = *((int*)(native + 358));
            common.netKind = *((ushort*)(native + 362));
            common.netKind2 = *((ushort*)(native + 364));
            common.netStartIO = *((int*)(native + 366));
            common.netStartIO2 = *((int*)(native + 370));
            common.netNetwork = *((int*)(native + 374));
            common.netStation = *((int*)(native + 378));
            common.net2Network = *((int*)(native + 382));
            common.net2Station = *((int*)(native + 386));
            common.multiCpuStatus = *((int*)(native + 390));
            common.multiCpuNum = *((int*)(native + 394));
            common.timeSelfSta = *((int*)(native + 398));
            common.dlgOpenMode = *((int*)(native + 402));
            common.retryTimes = *((int*)(native + 406));
            common.gotMode = *((int*)(native + 410));
            common.serialSetupParity = *((int*)(native + 414));
            common.serialSetupDataBits = *((int*)(native + 418));
            common.serialSetupStopBits = *((int*)(native + 422));
            common.etherTimeout = *((int*)(native + 426));
            common.redundantCpuStatus = *((int*)(native + 430));
            common.redundantCpuMode = *((int*)(native + 434));
            common.GOTF900TransparentMode = *((int*)(native + 438));
            common.GOT1000TransparentMode = *((int*)(native + 442));
            common.GOT1000TransparentMode_FX = *((int*)(native + 446));
            lastUpdate.year = *((ushort*)(native + 450));
            lastUpdate.month = *((ushort*)(native + 452));
            lastUpdate.dayOfWeek = *((ushort*)(native + 454));
            lastUpdate.day = *((ushort*)(native + 456));
            lastUpdate.hour = *((ushort*)(native + 458));
            lastUpdate.minute = *((ushort*)(native + 460));
            lastUpdate.second = *((ushort*)(native + 462));
            lastUpdate.milliseconds = *((ushort*)(native + 464));
            propertyBin.activeRoute = *((int*)(native + 466));
            propertyBin.systemImageID = *((int*)(native + 470));
            propertyBin.relayStationCpuSeries = *((int*)(native + 474));
            propertyBin.targetStationCpuSeries = *((int*)(native + 478));
            connectionInfo.connectionProperty.propertyStrArray = new string[11];
            int propertyIndex = 0;
            do {
                connectionInfo.connectionProperty.propertyStrArray[propertyIndex] = System.Runtime.InteropServices.Marshal.PtrToStringAuto(new System.IntPtr(native + 482 + propertyIndex * 512));
                propertyIndex = propertyIndex + 1;
            }
            while (propertyIndex < 11);
        }
        
        /// <summary>
        /// Appends one UpdateLibPouError per native record to the given list without clearing it,
        /// and a count of zero or less adds nothing. Each record is 522 bytes: the type int at
        /// offset 0, the name starting at 4 and the error code at 518. The cursor starts 4 bytes
        /// into the first record, which is why the type is read at -4 and the code at +514; record
        /// 2's name, for example, begins at 4 + 2 * 522 = 1048.
        /// </summary>
        protected unsafe void CopyNativeUpdateLibPouErrorToManaged(int errorCountNative, _ST_UPDATELIBPOU_ERROR* updateLibPouErrorNative, System.Collections.Generic.List<UpdateLibPouError> updateLibPouError) {
            if ((0 < errorCountNative)) {
                _ST_UPDATELIBPOU_ERROR* entry = ((_ST_UPDATELIBPOU_ERROR*)((long)updateLibPouErrorNative + 4));
                int remaining = errorCountNative;
                do {
                    UpdateLibPouError error = default(UpdateLibPouError);
                    error.errorCode = *((int*)((long)entry + 514));
                    error.projectObject.type = *((int*)((long)entry - 4));
                    error.projectObject.name = System.Runtime.InteropServices.Marshal.PtrToStringAuto((System.IntPtr)entry);
                    updateLibPouError.Add(error);
                    entry = ((_ST_UPDATELIBPOU_ERROR*)((long)entry + 522));
                    remaining = remaining - 1;
                }
                while ((remaining > 0));
            }
        }
        
        /// <summary>
        /// Appends one ProductInfo per entry without clearing the list, treating
        /// productInfoSizeNative as an entry count, not a byte count. Entries are 48 bytes apart,
        /// with the id uint at offset 0 and the name read from offset 4 up to its terminator. A
        /// size of zero appends nothing.
        /// </summary>
        protected unsafe void CopyNativeProductInfoToManaged(uint productInfoSizeNative, ST_PRODUCT_INFO* productInfoNative, System.Collections.Generic.List<ProductInfo> productInfo) {
            if ((0 < productInfoSizeNative)) {
                ST_PRODUCT_INFO* entry = productInfoNative;
                uint remaining = productInfoSizeNative;
                do {
                    ProductInfo info = default(ProductInfo);
                    info.id = *((uint*)entry);
                    info.name = System.Runtime.InteropServices.Marshal.PtrToStringAuto(new System.IntPtr((long)entry + 4));
                    productInfo.Add(info);
                    entry = ((ST_PRODUCT_INFO*)((long)entry + 48));
                    remaining = remaining - 1;
                }
                while ((remaining > 0));
            }
        }
        
        /// <summary>
        /// Allocates 24 bytes for the native object and passes them to Module1.aiu, and the result
        /// becomes m_pNativeWrapper. If the allocation yields null, aiu is not called and the field
        /// stays null.
        /// </summary>
        public unsafe GXW3OpenIFManaged() {
            GXW3OpenIFNative* nativeMemory = ((GXW3OpenIFNative*)(Module1.@new(24u)));
            GXW3OpenIFNative* nativeWrapper;
            bool constructed = false;
            try {
                if ((nativeMemory != null)) {
                    nativeWrapper = Module1.aiu(nativeMemory);
                }
                else {
                    nativeWrapper = null;
                }
                constructed = true;
            }
            finally {
                // The flag is set only after aiu returns, so if aiu throws, the raw 24 bytes are
                // freed here. The exception still propagates and m_pNativeWrapper is never
                // assigned.
                if ((!constructed)) {
                    Module1.delete(nativeMemory);
                }
            }
            m_pNativeWrapper = nativeWrapper;
        }
        
        /// <summary>
        /// Only the disposing path releases the native object: Module1.aiw runs first, then the
        /// memory is deleted, then the field is cleared so later calls skip the block. A call with
        /// disposing false does nothing.
        /// </summary>
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                GXW3OpenIFNative* nativeWrapper = m_pNativeWrapper;
                if ((nativeWrapper != null)) {
                    Module1.aiw(nativeWrapper);
                    Module1.delete(nativeWrapper);
                    m_pNativeWrapper = null;
                }
            }
        }

        /// <summary>
        /// SuppressFinalize follows Dispose(true) and tells the runtime not to finalize this object
        /// once its native wrapper has been released.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
