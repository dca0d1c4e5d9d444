/*
 * Packs a clan emblem into four byte indices: front shape, front colour, back shape and back
 * colour. An int converts implicitly by taking the bytes from most to least significant, and ToInt
 * packs them back the same way, so the two round-trip. ConvertForRequest sends that int as decimal
 * text. Equality compares all four bytes.
 */
using Elravan.Log;

namespace Rambo.Clans
{
    public struct ClanLogo
    {

		#region Private fields

	    private readonly byte _frontIndex;
        private readonly byte _frontColorIndex;
        private readonly byte _backIndex;
        private readonly byte _backColorIndex;

	    #endregion

        private ClanLogo(int logo)
        {
	        // 0x01020304 gives front 1, front colour 2, back 3 and back colour 4. Masking with
	        // 0xFF keeps the sign-extended bits of a negative int out of each byte.
	        _frontIndex = (byte)((logo >> 24) & 0xFF);
            _frontColorIndex = (byte) ((logo >> 16) & 0xFF);
            _backIndex = (byte) ((logo >> 8) & 0xFF);
            _backColorIndex = (byte) (logo & 0xFF);
        }

        public ClanLogo(byte front, byte frontColor, byte back, byte backColor)
        {
	        _frontIndex = front;
            _frontColorIndex = frontColor;
	        _backIndex = back;
	        _backColorIndex = backColor;
        }

        #region Properties

        public byte FrontIndex => _frontIndex;

        public byte FrontColorIndex => _frontColorIndex;

        public byte BackIndex => _backIndex;

        public byte BackColorIndex => _backColorIndex;

        public static implicit operator ClanLogo(int logo)
        {
            return new ClanLogo(logo);
        }

        #endregion

        #region Public methods

        public int ToInt()
	    {
	        // A front index of 128 or more sets the sign bit, so the packed value and the request
	        // text are negative.
	        return (FrontIndex << 24) | (FrontColorIndex << 16) | (BackIndex << 8) | BackColorIndex;
	    }

	    public string ConvertForRequest()
	    {
	        return ToInt().ToString();
	    }

	    public override string ToString()
	    {
	        return $"Front: {FrontIndex}, FColor: {FrontColorIndex}, Back: {BackIndex}, BColor: {BackColorIndex}";
	    }

	    #endregion

        #region Operators

        public static bool operator ==(ClanLogo logo1, ClanLogo logo2)
	    {
	        return logo1.FrontIndex == logo2.FrontIndex &&
	               logo1.FrontColorIndex == logo2.FrontColorIndex &&
	               logo1.BackIndex == logo2.BackIndex &&
	               logo1.BackColorIndex == logo2.BackColorIndex;
	    }

	    public static bool operator !=(ClanLogo logo1, ClanLogo logo2)
	    {
	        return !(logo1 == logo2);
	    }

	    public override bool Equals(object obj)
	    {
	        return obj is ClanLogo && this == (ClanLogo) obj;
	    }

	    public override int GetHashCode()
	    {
	       return base.GetHashCode();
	    }

	    #endregion
    }
}
