/*
 * Defines protobuf-net message contracts for request/response pairs that protobuf-net turns to and
 * from wire bytes through attributes, with no logic beyond property access. Each class is
 * self-contained: fields marked IsRequired are plain values that are always written, even when
 * zero or false, while optional scalars sit in nullable backing fields so "never set" differs from
 * "set to the default". For each optional scalar, a Specified property, a ShouldSerialize method
 * and a Reset method read or clear that null state, and protobuf-net checks it when deciding
 * whether to emit the field. Repeated fields are readonly lists that deserialization fills in
 * place. Each class keeps an extension store so fields it does not declare survive a read and
 * rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace rallario {
	/// <summary>
	/// Contract name CSMatchReq is what goes into any schema protobuf-net builds for this type;
	/// field numbers 1 to 4, not property names, identify the values on the wire, so renumbering
	/// breaks compatibility with existing peers.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSMatchReq")]
	public class CSMatchReq : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// A non-nullable backing field means match_type can never be "absent" locally; with
		/// IsRequired it is written even when 0.
		/// </summary>
		private int _match_type;
		/// <summary>
		/// Null here means role_attack was never assigned or was reset; the public getter hides
		/// this by returning 0, so callers must use role_attackSpecified to tell unset from an
		/// explicit 0.
		/// </summary>
		private int? _role_attack;
		private int? _role_hp;
		private int? _role_level;
		/// <summary>
		/// Created lazily by GetExtensionObject; stays null until a field unknown to this class is
		/// read or an extension is requested with createIfMissing true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		public CSMatchReq() { }

		/// <summary>
		/// TwosComplement encodes the int as a plain varint, so negative values take the full
		/// ten-byte varint form rather than a zigzag-packed short one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"match_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int match_type
		{
			get { return _match_type; }
			set { _match_type = value; }
		}

		/// <summary>
		/// Assigning any value, including 0, makes the field present; the only way back to absent
		/// is role_attackSpecified = false or Resetrole_attack.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"role_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int role_attack
		{
			get { return _role_attack ?? default(int); }
			set { _role_attack = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool role_attackSpecified
		{
			get { return _role_attack != null; }
			// Acts only when the requested state differs from the current one: with _role_attack
			// null, setting true gives true == true, so it stores the current getter value 0 as an
			// explicit value; setting true again does nothing; setting false on a stored 5 gives
			// false == false, so it nulls the field and loses the 5.
			set { if (value == (_role_attack== null)) _role_attack = value ? this.role_attack : (int?)null; }
		}
		/// <summary>
		/// protobuf-net finds this private method by its ShouldSerialize name pattern and skips
		/// field 2 when it returns false, so an unset role_attack is omitted from the output
		/// instead of being sent as 0.
		/// </summary>
		private bool ShouldSerializerole_attack() { return role_attackSpecified; }
		/// <summary>
		/// Found by its Reset name pattern; clearing through the Specified setter nulls the backing
		/// field, returning role_attack to absent.
		/// </summary>
		private void Resetrole_attack() { role_attackSpecified = false; }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int role_hp
		{
			get { return _role_hp ?? default(int); }
			set { _role_hp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool role_hpSpecified
		{
			get { return _role_hp != null; }
			set { if (value == (_role_hp== null)) _role_hp = value ? this.role_hp : (int?)null; }
		}
		private bool ShouldSerializerole_hp() { return role_hpSpecified; }
		private void Resetrole_hp() { role_hpSpecified = false; }

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int role_level
		{
			get { return _role_level ?? default(int); }
			set { _role_level = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool role_levelSpecified
		{
			get { return _role_level != null; }
			set { if (value == (_role_level== null)) _role_level = value ? this.role_level : (int?)null; }
		}
		private bool ShouldSerializerole_level() { return role_levelSpecified; }
		private void Resetrole_level() { role_levelSpecified = false; }

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through IExtensible;
		/// protobuf-net uses it to store fields it reads but this class does not declare, and to
		/// write them back out when the object is serialized again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Reply for CSMatchReq carrying RetCode plus three independent lists of AIData; an empty list
	/// puts nothing on the wire, so the receiver cannot tell an empty list from one never filled.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSMatchRes")]
	public class CSMatchRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		private int _match_type;
		private int? _role_camp;
		/// <summary>
		/// Readonly and exposed without a setter, so protobuf-net appends decoded items to this
		/// same instance; deserializing into an object that already holds items keeps them and adds
		/// the new ones after.
		/// </summary>
		private readonly List<global::rallario.AIData> _police_ai_data_list = new List<global::rallario.AIData>();
		private readonly List<global::rallario.AIData> _bandit_ai_data_list = new List<global::rallario.AIData>();
		private readonly List<global::rallario.AIData> _general_ai_data_list = new List<global::rallario.AIData>();
		private global::ProtoBuf.IExtension extensionObject;

		public CSMatchRes() {}

		/// <summary>
		/// Field 1 in each Res class here; being required, a 0 result code is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}	

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"match_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int match_type
		{
			get { return _match_type; }
			set { _match_type = value; }
		}
		/// <summary>
		/// Optional like the request fields: role_campSpecified separates "no camp sent" from camp
		/// 0, which the getter alone cannot.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int role_camp
		{
			get { return _role_camp ?? default(int); }
			set { _role_camp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool role_campSpecified
		{
			get { return _role_camp != null; }
			set { if (value == (_role_camp== null)) _role_camp = value ? this.role_camp : (int?)null; }
		}
		private bool ShouldSerializerole_camp() { return role_campSpecified; }
		private void Resetrole_camp() { role_campSpecified = false; }

		/// <summary>
		/// No IsRequired on a repeated member; each AIData element is written as its own
		/// length-delimited sub-message under field 4, in list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name=@"police_ai_data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::rallario.AIData> police_ai_data_list
		{
			get { return _police_ai_data_list; }
		}

		[global::ProtoBuf.ProtoMember(5, Name=@"bandit_ai_data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::rallario.AIData> bandit_ai_data_list
		{
			get { return _bandit_ai_data_list; }
		}

		[global::ProtoBuf.ProtoMember(6, Name=@"general_ai_data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::rallario.AIData> general_ai_data_list
		{
			get { return _general_ai_data_list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds a single optional type field whose fallback is 1 rather than 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSEnterFightReq")]
	public class CSEnterFightReq : global::ProtoBuf.IExtensible
	{

		private int? _type;
		private global::ProtoBuf.IExtension extensionObject;

		public CSEnterFightReq() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			// When unset the getter reports 1, and ShouldSerializetype then keeps the field off
			// the wire, so a receiver decoding with this same contract also reads 1 for a missing
			// field.
			get { return _type ?? (int)1; }
			set { _type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool typeSpecified
		{
			get { return _type != null; }
			// Setting typeSpecified = true while unset stores the getter's fallback, so _type
			// becomes 1 and field 1 is then written explicitly with value 1.
			set { if (value == (_type== null)) _type = value ? this.type : (int?)null; }
		}
		private bool ShouldSerializetype() { return typeSpecified; }
		private void Resettype() { typeSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries only the required RetCode plus the extension store.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSEnterFightRes")]
	public class CSEnterFightRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		private global::ProtoBuf.IExtension extensionObject;

		public CSEnterFightRes() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Three required result fields always go out even when false or 0; type (fallback 1) and
	/// is_mvp (fallback false) are optional and omitted until assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSEndFightReq")]
	public class CSEndFightReq : global::ProtoBuf.IExtensible
	{

		private bool _is_victory;
		private int _kill_num;
		private int _die_num;
		private int? _type;
		/// <summary>
		/// Nullable bool works like the nullable ints: null means absent, and is_mvpSpecified
		/// exposes that state.
		/// </summary>
		private bool? _is_mvp;
		private global::ProtoBuf.IExtension extensionObject;

		public CSEndFightReq() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_victory
		{
			get { return _is_victory; }
			set { _is_victory = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"kill_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int kill_num
		{
			get { return _kill_num; }
			set { _kill_num = value; }
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"die_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int die_num
		{
			get { return _die_num; }
			set { _die_num = value; }
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type ?? (int)1; }
			set { _type = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool typeSpecified
		{
			get { return _type != null; }
			set { if (value == (_type== null)) _type = value ? this.type : (int?)null; }
		}
		private bool ShouldSerializetype() { return typeSpecified; }
		private void Resettype() { typeSpecified = false; }

		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_mvp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_mvp
		{
			// Same result as _is_mvp ?? false: an unset flag reads as false, so check
			// is_mvpSpecified when absence matters.
			get { return _is_mvp == null ? default(bool) : _is_mvp.Value; }
			set { _is_mvp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool is_mvpSpecified
		{
			get { return _is_mvp != null; }
			// Switching on from unset stores false explicitly, so field 5 is then written as false
			// instead of being skipped.
			set { if (value == (_is_mvp== null)) _is_mvp = value ? this.is_mvp : (bool?)null; }
		}
		private bool ShouldSerializeis_mvp() { return is_mvpSpecified; }
		private void Resetis_mvp() { is_mvpSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// RetCode and is_victory are always present; score and total_score are optional and read as 0
	/// when absent.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSEndFightRes")]
	public class CSEndFightRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		private bool _is_victory;
		/// <summary>
		/// Null while the score was not sent; scoreSpecified is the only way to tell that from an
		/// explicit 0.
		/// </summary>
		private int? _score;
		private int? _total_score;
		private global::ProtoBuf.IExtension extensionObject;

		public CSEndFightRes() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"is_victory", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_victory
		{
			get { return _is_victory; }
			set { _is_victory = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int score
		{
			get { return _score ?? default(int); }
			set { _score = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool scoreSpecified
		{
			get { return _score != null; }
			set { if (value == (_score== null)) _score = value ? this.score : (int?)null; }
		}
		private bool ShouldSerializescore() { return scoreSpecified; }
		private void Resetscore() { scoreSpecified = false; }

		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"total_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_score
		{
			get { return _total_score ?? default(int); }
			set { _total_score = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool total_scoreSpecified
		{
			get { return _total_score != null; }
			set { if (value == (_total_score== null)) _total_score = value ? this.total_score : (int?)null; }
		}
		private bool ShouldSerializetotal_score() { return total_scoreSpecified; }
		private void Resettotal_score() { total_scoreSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// No declared fields: it serializes to an empty payload unless the extension store holds
	/// carried-over unknown fields.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetScoreRewardReq")]
	public class CSGetScoreRewardReq : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;

		public CSGetScoreRewardReq() {}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSGetScoreRewardRes")]
	public class CSGetScoreRewardRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		/// <summary>
		/// Element type is the GoodsInfo class nested in this response, a separate CLR type from
		/// the same-named class inside CSScuffleDailyRewardRes, so instances cannot be moved
		/// between the two lists without copying.
		/// </summary>
		private readonly List<global::rallario.CSGetScoreRewardRes.GoodsInfo> _goods_info_list = new List<global::rallario.CSGetScoreRewardRes.GoodsInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public CSGetScoreRewardRes() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::rallario.CSGetScoreRewardRes.GoodsInfo> goods_info_list
		{
			get { return _goods_info_list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Each element has three required ints written as fields 1 to 3 even when 0, so a zero
		/// goods_num is still sent.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
		public class GoodsInfo : global::ProtoBuf.IExtensible
		{

			private int _goods_id;
			private int _goods_type;
			private int _goods_num;
			private global::ProtoBuf.IExtension extensionObject;

			public GoodsInfo() {}

			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_id
			{
				get { return _goods_id; }
				set { _goods_id = value; }
			}

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_type
			{
				get { return _goods_type; }
				set { _goods_type = value; }
			}

			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_num
			{
				get { return _goods_num; }
				set { _goods_num = value; }
			}

			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

	}

	/// <summary>
	/// Holds no declared fields; the matching response reports the reward state.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryRewardStateReq")]
	public class CSQueryRewardStateReq : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;

		public CSQueryRewardStateReq() {}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryRewardStateRes")]
	public class CSQueryRewardStateRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		/// <summary>
		/// Optional flag: the getter reads false both when absent and when explicitly false;
		/// is_receiveSpecified tells them apart.
		/// </summary>
		private bool? _is_receive;
		/// <summary>
		/// Stored as a 32-bit int with the same absent-means-0 fallback as the other optional ints.
		/// </summary>
		private int? _receive_timestamp;
		private global::ProtoBuf.IExtension extensionObject;

		public CSQueryRewardStateRes() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_receive", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_receive
		{
			get { return _is_receive == null ? default(bool) : _is_receive.Value; }
			set { _is_receive = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool is_receiveSpecified
		{
			get { return _is_receive != null; }
			set { if (value == (_is_receive== null)) _is_receive = value ? this.is_receive : (bool?)null; }
		}
		private bool ShouldSerializeis_receive() { return is_receiveSpecified; }
		private void Resetis_receive() { is_receiveSpecified = false; }

		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"receive_timestamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int receive_timestamp
		{
			get { return _receive_timestamp ?? default(int); }
			set { _receive_timestamp = value; }
		}
		[global::System.Xml.Serialization.XmlIgnore]
		[global::System.ComponentModel.Browsable(false)]
		public bool receive_timestampSpecified
		{
			get { return _receive_timestamp != null; }
			set { if (value == (_receive_timestamp== null)) _receive_timestamp = value ? this.receive_timestamp : (int?)null; }
		}
		private bool ShouldSerializereceive_timestamp() { return receive_timestampSpecified; }
		private void Resetreceive_timestamp() { receive_timestampSpecified = false; }

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Its only field, box_order, is required, so it is always written even when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSScuffleDailyRewardReq")]
	public class CSScuffleDailyRewardReq : global::ProtoBuf.IExtensible
	{

		/// <summary>
		/// Plain int with no nullable wrapper, so there is no Specified or Reset pair for it.
		/// </summary>
		private int _box_order;
		private global::ProtoBuf.IExtension extensionObject;

		public CSScuffleDailyRewardReq() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"box_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int box_order
		{
			get { return _box_order; }
			set { _box_order = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSScuffleDailyRewardRes")]
	public class CSScuffleDailyRewardRes : global::ProtoBuf.IExtensible
	{

		private int _RetCode;
		/// <summary>
		/// Same readonly append-on-deserialize list as CSGetScoreRewardRes, but typed to this
		/// class's own nested GoodsInfo.
		/// </summary>
		private readonly List<global::rallario.CSScuffleDailyRewardRes.GoodsInfo> _goods_info_list = new List<global::rallario.CSScuffleDailyRewardRes.GoodsInfo>();
		private global::ProtoBuf.IExtension extensionObject;

		public CSScuffleDailyRewardRes() {}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RetCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int RetCode
		{
			get { return _RetCode; }
			set { _RetCode = value; }
		}

		[global::ProtoBuf.ProtoMember(2, Name=@"goods_info_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<global::rallario.CSScuffleDailyRewardRes.GoodsInfo> goods_info_list
		{
			get { return _goods_info_list; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Field layout matches the other GoodsInfo, so the bytes are the same, but code holding
		/// one type cannot pass it where the other is expected.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsInfo")]
		public class GoodsInfo : global::ProtoBuf.IExtensible
		{

			private int _goods_id;
			private int _goods_type;
			private int _goods_num;
			private global::ProtoBuf.IExtension extensionObject;

			public GoodsInfo() {}

			[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_id
			{
				get { return _goods_id; }
				set { _goods_id = value; }
			}

			[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_type
			{
				get { return _goods_type; }
				set { _goods_type = value; }
			}

			[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			public int goods_num
			{
				get { return _goods_num; }
				set { _goods_num = value; }
			}

			IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}

	}

	/// <summary>
	/// Declares no fields, so like the other empty requests its content is only whatever the
	/// extension store carries.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSQueryScuffleBoxReq")]
	public class CSQueryScuffleBoxReq : global::ProtoBuf.IExtensible
	{

		private global::ProtoBuf.IExtension extensionObject;

		public CSQueryScuffleBoxReq() {}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
