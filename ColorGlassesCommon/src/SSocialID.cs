using System;

namespace ColorGlassesCommon
{
	[Serializable]
	public struct SSocialID
	{
		/// <summary>
		/// Fields are readonly, so an ID can be replaced but never changed in place.
		/// </summary>
		public readonly ESocialType  m_SocialType;
		//остальные данные это string идентификатор пользователя в данной соц сети.для тех где идентификатор или long или int его нужно преобразовывать в string
		//все остальные данные идентификатора что могут быть в данной соц сети а здесь их нет придется делать отдельный КЛАСС(структуру) с ними, 
		//не расширять же класс данными что будут пустыми для других соц.сетей.
		public readonly string   m_ID;

		public SSocialID(ESocialType in_SocialType, string in_ID)
		{
			m_SocialType = in_SocialType;
			m_ID = in_ID;
		}

		//формат строки
		//ESocialType.ToString()+":"+m_ID
		public string GetComplexID()
		{
			// Produces "Type:ID", e.g. VK with ID 123 gives "VK:123"; CreateFromComplexID reverses
			// this.
			return string.Format("{0}:{1}", m_SocialType.ToString(), m_ID);
		}

		public override string ToString()
		{
			return GetComplexID();
		}

		//создаем СSocialID из строки возвращенной GetComplexID()
		public static SSocialID CreateFromComplexID(string in_ID)
		{
			// An ID holding ':' splits into more than two parts and yields None with an empty ID,
			// so such IDs do not round-trip.
			string[] strings = in_ID.Split(':');
			if (strings.Length != 2)
				return new SSocialID(ESocialType.None, string.Empty);

			ESocialType en_SocialType = stringToSocialType(strings[0]);
			return new SSocialID(en_SocialType, strings[1]);
		}

		/// <summary>
		/// Unknown or null names fall back to None, because the catch swallows every parse
		/// exception.
		/// </summary>
		public static ESocialType stringToSocialType(String value)
		{
			ESocialType returnValue;

			try
			{
				returnValue = (ESocialType)Enum.Parse(typeof(ESocialType), value);
			}
			catch (Exception)
			{
				returnValue = ESocialType.None;
			}

			return returnValue;
		}

		public bool Equals(SSocialID other)
		{
			return string.Equals(m_ID, other.m_ID) && m_SocialType == other.m_SocialType;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			return obj is SSocialID && Equals((SSocialID) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by 397 before the xor keeps the same ID under different networks
				// from hashing alike; unchecked lets overflow wrap.
				return ((m_ID != null ? m_ID.GetHashCode() : 0)*397) ^ (int) m_SocialType;
			}
		}

		/// <summary>
		/// Value equality, so two separately built IDs with the same type and string compare equal.
		/// </summary>
		public static bool operator ==(SSocialID obj1, SSocialID obj2)
		{
			return obj1.Equals(obj2);
		}

		public static bool operator !=(SSocialID obj1, SSocialID obj2)
		{
			return !obj1.Equals(obj2);
		}
	}
}
