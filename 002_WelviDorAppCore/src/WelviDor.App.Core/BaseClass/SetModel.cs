/*
 * SQLite row types for DbBaseSqlit. Each class maps to a named table, satisfies ISqlitModel with
 * an auto-increment integer Id, and raises PropertyChanged from every setter so rows can be bound
 * in the UI. Config stores key/value pairs and ConfigVersion a version string. Customer is the
 * account record whose Status flag marks the signed-in user, and the three region classes hold
 * province, city and area names. Setters notify on every assignment, even when the value is
 * unchanged.
 */
using System;
using System.ComponentModel;
using SQLite;
using System.Runtime.CompilerServices;

namespace WelviDor.App.CoreBase
{
    /// <summary>
    /// The Table attribute fixes the SQLite table name independently of the class name.
    /// </summary>
    [Table("Config")]
    public class Config : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        /// <summary>
        /// Zero until inserted; sqlite-net assigns the key on insert, and DbBaseSqlit.Save treats 0
        /// as a new row.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private string _key;
        public string Key
        {
            set
            {
                _key = value;
                OnPropertyChanged("Key");
            }
            get { return _key; }
        }
        private string _value;
        public string Value
        {
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
            get { return _value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler to a local first, so an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke. Every caller passes the property name
        /// explicitly, so the CallerMemberName default is not relied on.
        /// </summary>
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Single-column table holding a version string, accessed through
    /// DbBaseSqlit&lt;ConfigVersion&gt;.
    /// </summary>
    [Table("ConfigVersion")]
    public class ConfigVersion : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private string _version;
        public string Version
        {
            set
            {
                _version = value;
                OnPropertyChanged("Version");
            }
            get { return _version; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Account row; BaseViewModel reads the first row with Status true for both the user profile
    /// and the request token.
    /// </summary>
    [Table("Customers")]
    public class Customer : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private int _accountId;
        /// <summary>
        /// Used as the suffix of the auth scheme built by BaseViewModel.GetToken.
        /// </summary>
        public int AccountId
        {
            set
            {
                _accountId = value;
                OnPropertyChanged("AccountId");
            }
            get { return _accountId; }
        }

        private string _name;
        public string Name
        {
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
            get { return _name; }
        }

        private string _nickName;
        public string NickName
        {
            set
            {
                _nickName = value;
                OnPropertyChanged("NickName");
            }
            get { return _nickName; }
        }

        /// <summary>
        /// May be null, in which case BaseViewModel.UserInfo substitutes a default image name.
        /// </summary>
        private string _img;
        public string Img
        {
            set
            {
                _img = value;
                OnPropertyChanged("Img");
            }
            get { return _img; }
        }

        /// <summary>
        /// Sent with TimeStamp appended as the request token, e.g. Token abc and TimeStamp 123 give
        /// abc123.
        /// </summary>
        private string _token;
        public string Token
        {
            set
            {
                _token = value;
                OnPropertyChanged("Token");
            }
            get { return _token; }
        }

        private string _timeStamp;
        /// <summary>
        /// sqlite-net declares the column as varchar(50); SQLite itself does not enforce the
        /// length.
        /// </summary>
        [MaxLength(50)]
        public string TimeStamp
        {
            set
            {
                _timeStamp = value;
                OnPropertyChanged("TimeStamp");
            }
            get { return _timeStamp; }
        }

        private bool _status;
        /// <summary>
        /// True marks the signed-in account; lookups take the first matching row, so only one true
        /// row is ever used.
        /// </summary>
        public bool Status
        {
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
            get { return _status; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Table of province names.
    /// </summary>
    [Table("ProvinceModels")]
    public class ProvinceModel : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private string _province;
        public string Province
        {
            set
            {
                _province = value;
                OnPropertyChanged("Province");
            }
            get { return _province; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// City row that carries its province name, so cities can be selected by Province.
    /// </summary>
    [Table("CityModels")]
    public class CityModel : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private string _province;
        public string Province
        {
            set
            {
                _province = value;
                OnPropertyChanged("Province");
            }
            get { return _province; }
        }

        private string _city;
        public string City
        {
            set
            {
                _city = value;
                OnPropertyChanged("City");
            }
            get { return _city; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Area row with province, city and area names plus ThirdCityId and OldCode, held apart from
    /// the local auto-increment Id.
    /// </summary>
    [Table("ThirdCitys")]
    public class ThirdCity : INotifyPropertyChanged, ISqlitModel
    {
        private int _id;
        [PrimaryKey, AutoIncrement]
        public int Id
        {
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
            get { return _id; }
        }

        private int thirdCityId;
        /// <summary>
        /// Kept separate from Id, which sqlite-net assigns on insert.
        /// </summary>
        public int ThirdCityId
        {
            set
            {
                thirdCityId = value;
                OnPropertyChanged("ThirdCityId");
            }
            get { return thirdCityId; }
        }

        private string _province;
        public string Province
        {
            set
            {
                _province = value;
                OnPropertyChanged("Province");
            }
            get { return _province; }
        }

        private string _city;
        public string City
        {
            set
            {
                _city = value;
                OnPropertyChanged("City");
            }
            get { return _city; }
        }

        private string _area;
        public string Area
        {
            set
            {
                _area = value;
                OnPropertyChanged("Area");
            }
            get { return _area; }
        }

        private string oldCode;
        public string OldCode
        {
            set
            {
                oldCode = value;
                OnPropertyChanged("OldCode");
            }
            get { return oldCode; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged([CallerMemberName]string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
