/*
 * Sets up 128-bit PDF encryption under revision 3 and encrypts stream data with it. The attributes
 * constructor turns eight deny flags into the permission word through setBitIf and pads the user
 * password. It then computes the document id, the O value, the key and the U value, in an order
 * where each step reads the one before it. encryptStream derives a per-object RC4 key from the
 * document key and the object number.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using ibex4.logging;
using ibex4.logical;
using ibex4.collections;
using ibex4.imageloaders;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf
{
    class EncryptorRevision3 : EncryptorBase 
    {
	private static byte[] padding = {
	    0x28,0xbf,0x4e,0x5e,0x4e,0x75,0x8a,0x41,
	    0x64,0x00,0x4e,0x56,0xff,0xfa,0x01,0x08,
	    0x2e,0x2e,0x00,0xb6,0xd0,0x68,0x3e,0x80,
	    0x2f,0x0c,0xa9,0xfe,0x64,0x53,0x69,0x7a
	}; 
	private string _user_password;
	private string _owner_password;
	private byte[] _user_password_bytes;
	private byte[] _owner_password_bytes;
	private byte[] _O_value;
	private byte[] _U_value;
	private byte[] _document_id;
	private byte[] _user_password_padded;
	public uint _P_entry;
	private bool _deny_print;
	private bool _deny_print_high_resolution;
	private bool _deny_modify;
	private bool _deny_modify_annotations_and_fields;
	private bool _deny_extract;
	private bool _deny_extract_for_accessibility;
	private bool _deny_assembly;
	private bool _deny_fill_form_fields;
	/// <summary>
	/// The length is fixed when the object is built: 128/8 = 16 bytes. That length also sets how
	/// many bytes the 50-round rehash and the 20-pass XOR loops use.
	/// </summary>
	private byte[] _encryption_key = new byte[KEYLEN_BITS/8];
	private const int ENC_LEN = 32;
	public static int KEYLEN_BITS = 128;

	public EncryptorRevision3(DocumentBase  doc,
		ExtendedMap<string,
		string> attributes)
	    :base(3,2)
	{
	    _user_password = attributes.get("user-password");
	    _owner_password = attributes.get("owner-password");
	    if(_user_password == null)
	    {
		_user_password = ""; 
	    }
	    if(_owner_password == null)
	    {
		_owner_password = _user_password; // no owner password: the user password stands for it (as computeOValue has it)
	    }
	    // Equals is true only for exactly "true"; null or any other text leaves the permission
	    // granted.
	    _deny_print = "true".Equals(attributes.get("deny-print"));
	    _deny_print_high_resolution = "true".Equals(attributes.get("deny-print-high-resolution"));
	    _deny_modify = "true".Equals(attributes.get("deny-modify"));
	    _deny_modify_annotations_and_fields = "true".Equals(attributes.get("deny-modify-annotations"));
	    _deny_extract = "true".Equals(attributes.get("deny-extract"));
	    _deny_extract_for_accessibility = "true".Equals(attributes.get("deny-extract-for-accessibility"));
	    _deny_assembly = "true".Equals(attributes.get("deny-assembly"));
	    _deny_fill_form_fields = "true".Equals(attributes.get("deny-fill-form-fields"));
	    _user_password_bytes = ByteHelper.getBytes(_user_password);
	    _owner_password_bytes = ByteHelper.getBytes(_owner_password);
	    
	    // Every permission bit starts set except bits 1 and 2.
	    _P_entry = 0xfffffffc;
	    _P_entry = setBitIf(_P_entry,3,_deny_print);
	    _P_entry = setBitIf(_P_entry,4,_deny_modify);
	    _P_entry = setBitIf(_P_entry,5,_deny_extract);
	    _P_entry = setBitIf(_P_entry,6,_deny_modify_annotations_and_fields);
	    _P_entry = setBitIf(_P_entry,9, _deny_fill_form_fields);
	    _P_entry = setBitIf(_P_entry,10, _deny_extract_for_accessibility);
	    _P_entry = setBitIf(_P_entry,11, _deny_assembly);
	    _P_entry = setBitIf(_P_entry,12, _deny_print_high_resolution);

	    _user_password_padded = padString(_user_password_bytes);
	    computeDocumentId();
	    // O must exist before createEncryptionKey hashes it, and the key must exist before
	    // computeUValue encrypts with it.
	    computeOValue();
	    createEncryptionKey();
	    computeUValue();
	}
	public EncryptorRevision3(DocumentBase doc)
	    :base(3,2)
	{
	    computeDocumentId();
	}

	/// <summary>
	/// Clears the 1-based bit only when deny is true. Bit 3 gives the mask 1 &lt;&lt; 2 = 4, so
	/// 0xfffffffc becomes 0xfffffff8; when deny is false the value comes back unchanged.
	/// </summary>
	uint setBitIf(uint initial,int bit,bool deny)
	{
	    if(deny)
	    {
		uint checker = 1U;
		checker = checker << (bit - 1);
		initial = initial & ~checker;		
	    }
	    return initial;
	}
	
	public override byte[] getU() 
	{
	    return _U_value; 
	}

	public override byte[] getO() 
	{
	    return _O_value; 
	}

	public override uint getPEntry() 
	{
	    return _P_entry; 
	}

	public override byte[] getDocumentId() 
	{
	    return _document_id; 
	}

	public override int getKeyLengthBits() 
	{
	    return KEYLEN_BITS; 
	}

	private void createEncryptionKey()
	{
	    // Takes the MD5 of the padded user password, O, the permission word (low byte first) and
	    // the document id. The first 16 digest bytes are then rehashed 50 times, and the final 16
	    // bytes become the key.
	    byte[] arr = (byte[])_user_password_padded.Clone();
	    MD5 md5 = new MD5CryptoServiceProvider();
	    md5.Initialize();
	    byte[] pBytes = new byte[4];
	    pBytes[0] = (byte)_P_entry;
	    pBytes[1] = (byte)(_P_entry >> 8);
	    pBytes[2] = (byte)(_P_entry >> 16);
	    pBytes[3] = (byte)(_P_entry >> 24);
	    byte[] data = new byte[arr.Length + _O_value.Length + 4 + _document_id.Length];
	    Array.Copy(arr,0,data,0,arr.Length);
	    Array.Copy(_O_value,0,data,arr.Length,_O_value.Length);
	    Array.Copy(pBytes,0,data,arr.Length+ _O_value.Length,pBytes.Length);
	    Array.Copy(_document_id,0,data,arr.Length + _O_value.Length + pBytes.Length,_document_id.Length);
	    byte[] hashBytes = md5.ComputeHash(data);
	    for(int i=0; i < 50; i++)
	    {
		byte[] hash = md5.ComputeHash(hashBytes,0,_encryption_key.Length);
		Array.Copy(hash,hashBytes,_encryption_key.Length);
	    }
	    Array.Copy(hashBytes,0,_encryption_key,0,_encryption_key.Length);
	}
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
	    if(_owner_password == null)
	    {
		paddedPassBytes = padString(_user_password_bytes);
	    }
	    else
	    {
		paddedPassBytes = padString(_owner_password_bytes);
	    }
	    MD5 md5 = new MD5CryptoServiceProvider();
	    md5.Initialize();
	    // The MD5 of the padded owner password is rehashed 50 times over its first 16 bytes,
	    // giving the base key for the RC4 passes below.
	    byte[] hash = md5.ComputeHash(paddedPassBytes);
	    _O_value = (byte[])_user_password_padded.Clone();
	    for(int i=0; i < 50; i++)
	    {
		byte[] _hash = md5.ComputeHash(hash,0,_encryption_key.Length);
		Array.Copy(_hash,hash,_encryption_key.Length);
	    }
	    byte[] arr = new byte[_encryption_key.Length];
	    RC4 rc4 = new RC4();
	    RC4.rc4_key key = new RC4.rc4_key(); 
	    // Runs twenty RC4 passes over O. Pass i uses each hash byte XORed with i, so pass 0 uses
	    // the hash unchanged and pass 19 XORs each byte with 0x13.
	    for(int i=0;i < 20; i++)
	    {
		byte _i = (byte)i;
		for(int j=0; j < _encryption_key.Length; j++)
		{
		    arr[j] = (byte)(hash[j] ^ _i);
		}
		rc4.prepare_key(arr,arr.Length,key);
		rc4.encrypt(_O_value,_O_value.Length,key);
	    }
	}
	private void computeUValue()
	{
	    // Only bytes 0 to 15 receive the digest of the padding plus the document id; bytes 16 to
	    // 31 stay zero.
	    _U_value = new byte[ENC_LEN];
	    byte[] padding_document_id = new byte[padding.Length + _document_id.Length];
	    RC4.rc4_key key = new RC4.rc4_key(); 
	    RC4 rc4 = new RC4();
	    byte[] bytes = new byte[padding.Length];
	    Array.Copy(padding,0,bytes,0,padding.Length);
	    Array.Copy(padding,padding_document_id,padding.Length);
	    Array.Copy(_document_id,0,padding_document_id,padding.Length,_document_id.Length);
	    MD5 md5 = new MD5CryptoServiceProvider();
	    md5.Initialize();
	    byte[] hash = md5.ComputeHash(padding_document_id);
	    Array.Copy(hash,0,_U_value,0,16);
	    // Runs twenty RC4 passes over those 16 bytes, each keyed with the document key XORed with
	    // i. The hash buffer is reused as the key buffer because its digest has already been
	    // copied out.
	    for(int i=0; i < 20; i++)
	    {
		byte _i = (byte)i;
		for(int j=0; j < _encryption_key.Length; j++)
		{
		    hash[j] = (byte)(_encryption_key[j] ^ _i);
		}
		rc4.prepare_key(hash,_encryption_key.Length,key);
		rc4.encrypt(_U_value,16,key);
	    }
	}
	private void computeDocumentId()
	{
	    StringBuilder sb = new StringBuilder();
	    sb.AppendFormat(Convert.ToString(DateTime.Now));
	    byte[] bytes = ByteHelper.getBytes(sb);
	    MD5 md5 = new MD5CryptoServiceProvider(); 
	    // The id is the MD5 of the current local time as text, so it is always 16 bytes.
	    _document_id = md5.ComputeHash(bytes);
	}
	public override byte[] encryptStream(PDFObject pdfObject,byte[] data)
	{
	    // The buffer holds the 16-byte key, the low three bytes of the object number and two zero
	    // bytes from elementnum: 21 bytes in all.
	    byte[] key = new byte[_encryption_key.Length + 5];
	    Array.Copy(_encryption_key,0,key,0,_encryption_key.Length);
	    int ptr = _encryption_key.Length;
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
	    // min(21, 16) = 16 bytes of the digest become the RC4 key. The returned array is the same
	    // one that was passed in.
	    int len = Math.Min(_encryption_key.Length + 5, 16);
	    Array.Copy(md5bytes,0,key,0,len); 
	    RC4.rc4_key rc4key = new RC4.rc4_key();
	    RC4 rc4 = new RC4();
	    rc4.prepare_key(key,len,rc4key);
	    rc4.encrypt(data,data.Length,rc4key);
	    return data;
	}
    }
}
