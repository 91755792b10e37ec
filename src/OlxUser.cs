/*
 * Holds a user's profile as plain mutable objects. OlxUser wraps one OlxUserData, which holds an
 * array of OlxUserImages and one OlxShowroomAddress. There are no constructors, so every reference
 * starts null and every number or flag starts at its default until assigned. Each public property
 * only reads or writes its private field, with no validation or conversion.
 */
using System.Diagnostics;

namespace Obsalin
{
    public class OlxUser
    {
        /// <summary>
        /// Hiding the backing field from debugger windows keeps only the property visible; every
        /// field in these classes uses the same pattern.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxUserData _data;

        /// <summary>
        /// Stays null until assigned, so code reading data.name or similar must check data first.
        /// </summary>
        public OlxUserData data
        {
            get => _data;
            set => _data = value;
        }
    }

    /// <summary>
    /// The public property names are lowercase or snake_case while the fields are camelCase, so
    /// renaming a property changes the name outside code sees.
    /// </summary>
    public class OlxUserData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _about;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _anonymous;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasPhone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxUserImages[] _images;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBanned;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isBusiness;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isPhoneVisible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _lang;

        /// <summary>
        /// Typed as object, so it can hold any value or null; readers must test the runtime type
        /// before casting.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _locations;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _nameProvided;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _phone;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private OlxShowroomAddress _showroomAddress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _verificationStatus;

        public string about
        {
            get => _about;
            set => _about = value;
        }

        public bool anonymous
        {
            get => _anonymous;
            set => _anonymous = value;
        }

        /// <summary>
        /// Nothing ties has_phone, is_phone_visible and phone together. For example, has_phone can
        /// be false while phone still holds a string, so each value must be read on its own.
        /// </summary>
        public bool has_phone
        {
            get => _hasPhone;
            set => _hasPhone = value;
        }

        /// <summary>
        /// Stored as int, unlike OlxUserImages.id, which is long, so a user id above int.MaxValue
        /// cannot be held here.
        /// </summary>
        public int id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// The getter hands back the same array reference it stores, so changes to its elements are
        /// seen by every holder. It may also be null or empty.
        /// </summary>
        public OlxUserImages[] images
        {
            get => _images;
            set => _images = value;
        }

        public bool is_banned
        {
            get => _isBanned;
            set => _isBanned = value;
        }

        public bool is_business
        {
            get => _isBusiness;
            set => _isBusiness = value;
        }

        public bool is_phone_visible
        {
            get => _isPhoneVisible;
            set => _isPhoneVisible = value;
        }

        public string lang
        {
            get => _lang;
            set => _lang = value;
        }

        public object locations
        {
            get => _locations;
            set => _locations = value;
        }

        public string name
        {
            get => _name;
            set => _name = value;
        }

        public bool name_provided
        {
            get => _nameProvided;
            set => _nameProvided = value;
        }

        public string phone
        {
            get => _phone;
            set => _phone = value;
        }

        public OlxShowroomAddress showroom_address
        {
            get => _showroomAddress;
            set => _showroomAddress = value;
        }

        public string verification_status
        {
            get => _verificationStatus;
            set => _verificationStatus = value;
        }
    }

    /// <summary>
    /// Describes one image entry of a user. Like the other classes, it has defaults only: null
    /// strings and zero numbers.
    /// </summary>
    public class OlxUserImages
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _externalId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _height;

        /// <summary>
        /// A long, so image ids can exceed the int range used for the user id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _id;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _url;

        public string external_id
        {
            get => _externalId;
            set => _externalId = value;
        }

        public int height
        {
            get => _height;
            set => _height = value;
        }

        public long id
        {
            get => _id;
            set => _id = value;
        }

        public string url
        {
            get => _url;
            set => _url = value;
        }
    }

    /// <summary>
    /// Every part of the address is a string, including the coordinates, so none is checked or
    /// normalised on assignment.
    /// </summary>
    public class OlxShowroomAddress
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _pincode;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _addressLine1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _addressLine2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _locality;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _city;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _latitude;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _longitude;

        /// <summary>
        /// The only property here with a capital initial. Code or mappings that match names by
        /// exact case must use Pincode, not pincode.
        /// </summary>
        public string Pincode
        {
            get => _pincode;
            set => _pincode = value;
        }

        public string addressLine1
        {
            get => _addressLine1;
            set => _addressLine1 = value;
        }

        public string addressLine2
        {
            get => _addressLine2;
            set => _addressLine2 = value;
        }

        public string locality
        {
            get => _locality;
            set => _locality = value;
        }

        public string city
        {
            get => _city;
            set => _city = value;
        }

        public string state
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// Kept as text exactly as assigned. A value such as "12.5" must be parsed before any
        /// numeric comparison, and an empty or null value stays as it is.
        /// </summary>
        public string latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        public string longitude
        {
            get => _longitude;
            set => _longitude = value;
        }
    }
}
