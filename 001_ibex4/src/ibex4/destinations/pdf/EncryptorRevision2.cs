/*
 * Sets up 40-bit PDF encryption under revision 2 of the standard security handler and encrypts
 * stream data with it. The attributes constructor reads the passwords and deny flags and builds
 * the permission word. It then pads the user password and computes the document id, the O value
 * and the U value in that order. U needs the key, and the key hashes O, the permission word and
 * the id. encryptStream later mixes each object's number into that key.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using ibex4.logging;
using ibex4.logical;
using ibex4.imageloaders;
using ibex4.collections;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    /* 
     * algorithm that uses revision 2 of the pdf encryption standard.
     *  
     */
    class EncryptorRevision2 : EncryptorBase
    {
	/// <summary>
	/// Fixed 32-byte table. padString appends it after a short password, and computeUValue encrypts
	/// it to form the U value.
	/// </summary>
	private static byte[] padding = {
	    0x28,0xbf,0x4e,0x5e,0x4e,0x75,0x8a,0x41,
	    0x64,0x00,0x4e,0x56,0xff,0xfa,0x01,0x08,
	    0x2e,0x2e,0x00,0xb6,0xd0,0x68,0x3e,0x80,
	    0x2f,0x0c,0xa9,0xfe,0x64,0x53,0x69,0x7a
	};
	// the ORing of these with p-entry will specify controls
	public static uint PERMIT_BIT1 = 0x0001;
	public static uint PERMIT_BIT2 = 0x0002;
	public static uint PERMIT_PRINT = 0x0004;
	public static uint PERMIT_MODIFY = 0x008;
	public static uint PERMIT_COPY_FROM = 0x0010;
	public static uint PERMIT_ADD_MODIFY_ANNOTATIONS = 0x0020;
	// others
	private static uint ToExp32 = 0xffffffff;
	private string _userPassword;
	private string _ownerPassword;
	private byte[] _userPasswordBytes;
	private byte[] _ownerPasswordBytes;
	private byte[] _OValue;
	private byte[] _UValue;
	private byte[] _documentId;
	private byte[] _userPadded;
	public uint _pEntry;
	private bool _denyPrint = false;
	private bool _denyModify = false;
	private bool _denyExtract = false;
	/// <summary>
	/// Only the first 5 bytes of the MD5 digest are kept, which gives the 40-bit length that
	/// getKeyLengthBits reports.
	/// </summary>
	private byte[] _encryptionKey = new byte[5];
	private const int ENC_LEN = 32;

	private EncryptorRevision2()
	    :base(2,1)
	{
	}
	public EncryptorRevision2(DocumentBase  doc,ExtendedMap<string,string> attributes)
	    :base(2,1)
	{
	    _userPassword = attributes.get("user-password");
	    _ownerPassword = attributes.get("owner-password");
	    if(_userPassword == null)
	    {
		_userPassword = "";
	    }
	    if(_ownerPassword == null)
	    {
		_ownerPassword = _userPassword; // no owner password: the user password stands for it (as computeOValue has it)
	    }
	    string attr = attributes.get("deny-print");
	    // "true".CompareTo(null) is positive, so a missing attribute leaves the permission
	    // granted; only a value that compares equal to "true" denies it.
	    if(0 == "true".CompareTo(attr))
	    {
		_denyPrint = true;
	    }
	    attr = attributes.get("deny-modify");
	    if(0 == "true".CompareTo(attr))
	    {
		_denyModify = true;
	    }
	    attr = attributes.get("deny-extract"); 
	    if(0 == "true".CompareTo(attr))
	    {
		_denyExtract = true;
	    }
	    _userPasswordBytes = ByteHelper.getBytes(_userPassword);
	    _ownerPasswordBytes = ByteHelper.getBytes(_ownerPassword);
	    _pEntry = ToExp32; // preparatory to unnecessary bits 1 and 2
	    _pEntry &= ~PERMIT_BIT1; // always 0
	    _pEntry &= ~PERMIT_BIT2; // always 0
	    // Each deny flag clears one bit. With only deny-print set, 0xfffffffc & ~0x4 gives
	    // 0xfffffff8.
	    if(_denyPrint)
	    {
		_pEntry &= ~PERMIT_PRINT;
	    }
	    if(_denyModify)
	    {
		_pEntry &= ~PERMIT_MODIFY;
	    }
	    if(_denyExtract)
	    {
		_pEntry &= ~PERMIT_COPY_FROM;
	    }
	    // The padded user password must exist before computeOValue encrypts it and before
	    // createEncryptionKey hashes it.
	    _userPadded = padString(_userPasswordBytes);
	    computeDocumentId();
	    computeOValue();
	    computeUValue();
	}
	/// <summary>
	/// Sets only the document id; passwords, permission word, O and U stay unset here.
	/// </summary>
	public EncryptorRevision2(DocumentBase  doc)
	    :base(2,1)
	{
	    computeDocumentId();
	}


	public override byte[] getU() 
	{
	    return _UValue; 
	}

	public override byte[] getO() 
	{
	    return _OValue; 
	}

	public override uint getPEntry() 
	{
	    return _pEntry; 
	}
	public override int getKeyLengthBits()
	{
	    return 40;
	}

	public override byte[] getDocumentId() 
	{
	    return _documentId; 
	}

	/// <summary>
	/// Hashes, in order, the padded user password, the O value, the permission word as four bytes
	/// with the low byte first, and the document id. The first 5 digest bytes become the key. With
	/// P = 0xfffffff8 the four bytes are f8 ff ff ff.
	/// </summary>
	private void createEncryptionKey()
	{
	    byte[] passwordbytes = (byte[])_userPadded.Clone();
	    MD5 md5 = new MD5CryptoServiceProvider();
	    md5.Initialize();
	    byte[] arr = new byte[passwordbytes.Length + _OValue.Length + 4 +
		_documentId.Length];
	    int ptr = 0;
	    Array.Copy(passwordbytes,0,arr,ptr,passwordbytes.Length);
	    ptr += passwordbytes.Length;
	    Array.Copy(_OValue,0,arr,ptr,_OValue.Length);
	    ptr += _OValue.Length;
	    byte b = (byte)_pEntry;
	    byte b2 = (byte)(_pEntry >> 8);
	    byte b3 = (byte)(_pEntry >> 16);
	    byte b4 = (byte)(_pEntry >> 24);
	    arr[ptr++] = b;
	    arr[ptr++] = b2;
	    arr[ptr++] = b3;
	    arr[ptr++] = b4;
	    Array.Copy(_documentId,0,arr,ptr,_documentId.Length);
	    byte[] ptrArray = md5.ComputeHash(arr);
	    Array.Copy(ptrArray,0,_encryptionKey,0,_encryptionKey.Length);
	}

	/// <summary>
	/// Always returns 32 bytes. A longer password is cut at 32, and a shorter one of length n is
	/// followed by the first 32 - n padding bytes, so a 5-byte password gets 27.
	/// </summary>
	public byte[] padString(byte[] password)
	{
	    byte[] arr = new byte[ENC_LEN];
	    if(password.Length >= ENC_LEN)
	    {
		Array.Copy(password,0,arr,0,ENC_LEN);
	    }
	    else
	    {
		Array.Copy(password,0,arr,0,password.Length);
		Array.Copy(padding,0,arr,password.Length,ENC_LEN-password.Length);
	    }
	    return arr;
	}
	private void computeOValue()
	{
	    byte[] paddedPassBytes = null;
	    if(_ownerPassword == null)
	    {
		paddedPassBytes = (byte[])_userPadded.Clone();
	    }
	    else
	    {
		paddedPassBytes = padString(_ownerPasswordBytes);
	    }
	    MD5 md5 = new MD5CryptoServiceProvider();
	    md5.Initialize();
	    // The first 5 bytes of the MD5 of the padded owner password form the RC4 key. That key
	    // encrypts a copy of the padded user password to give O.
	    byte[] hash = md5.ComputeHash(paddedPassBytes);
	    RC4.rc4_key key = new RC4.rc4_key();
	    RC4 rc4 = new RC4();
	    rc4.prepare_key(hash,5,key);
	    byte[] target = (byte[])_userPadded.Clone();
	    rc4.encrypt(target,target.Length,key);
	    _OValue = target;
	}
	private void computeUValue()
	{
	    createEncryptionKey();
	    RC4.rc4_key key = new RC4.rc4_key();
	    RC4 rc4 = new RC4();
	    // U is the padding table encrypted under the 5-byte document key, so createEncryptionKey
	    // has to run first.
	    rc4.prepare_key(_encryptionKey,_encryptionKey.Length,key);
	    byte[] bytes = new byte[padding.Length];
	    Array.Copy(padding,0,bytes,0,padding.Length);
	    rc4.encrypt(bytes,bytes.Length,key);
	    _UValue = bytes;
	}
	private void computeDocumentId()
	{
	    StringBuilder sb = new StringBuilder();
	    // The id is the current local time as text, copied into 16 bytes. A shorter string leaves
	    // trailing zero bytes, and a longer one is cut.
	    sb.AppendFormat(Convert.ToString(DateTime.Now));
	    byte[] bytes = ByteHelper.getBytes(sb);
	    _documentId = new byte[16];
	    Array.Copy(bytes,_documentId,Math.Min(16,bytes.Length));
	}
	public override byte[] encryptStream(PDFObject pdfObject,byte[] data)
	{
	    // The key is 10 bytes: the 5-byte document key, the low three bytes of the object number
	    // (low byte first), and two zero bytes from elementnum. Any higher byte of the object
	    // number is dropped.
	    byte[] key = new byte[10];
	    Array.Copy(_encryptionKey,0,key,0,_encryptionKey.Length);
	    int ptr = _encryptionKey.Length;
	    int objnum = pdfObject.getNumber();
	    int elementnum = 0x000000;
	    byte b = (byte)objnum;
	    byte b2 = (byte)(objnum >> 8);
	    byte b3 = (byte)(objnum >> 16);
	    key[ptr++] = b;
	    key[ptr++]  = b2;
	    key[ptr++]  = b3;
	    b = (byte)elementnum;
	    b2 = (byte)(elementnum >> 8);
	    key[ptr++]  = b;
	    key[ptr++]  = b2;
	    MD5 md5 = new MD5CryptoServiceProvider();
	    byte[] md5bytes = md5.ComputeHash(key);
	    // The first 10 bytes of the MD5 of that buffer become the RC4 key. The returned array is
	    // the same one that was passed in.
	    Array.Copy(md5bytes,0,key,0,key.Length); // truncated to 10 bytes
	    RC4.rc4_key rc4key = new RC4.rc4_key();
	    RC4 rc4 = new RC4();
	    rc4.prepare_key(key,key.Length,rc4key);
	    rc4.encrypt(data,data.Length,rc4key);
	    return data;
	}
    }
}
