/*
 * Keeps two Hashtables of wall templates keyed by integer ID, one of WhTempl and one of
 * DefaultWallTempl, and mirrors every entry into the parent DataBase's hCurrIDList, the registry
 * KeyRoomTable also uses, so IDs stay unique across collections. Add methods take a fresh ID from
 * AddCurrID. Load methods keep the object's ID, refuse one already registered and raise CurrID.
 * LoadDefaultWallTempls fills the default table with nine templates at fixed IDs, and
 * ClearDefaultWallTempl takes them out of the registry again. Each failure is rethrown as a plain
 * Exception carrying the original's text.
 */
using System;
using System.Collections;


namespace WelviVio.HCLoad.XmlData
{
	/// <summary>
	/// WallDataTemplDict 的摘要说明。
	/// </summary>
	public class WallDataTemplDict
	{
		private DataBase parent=null;	
		private Hashtable whTempls=null; 
		private Hashtable defaultWallTempls=null;
		
		public WallDataTemplDict(DataBase dataBase)
		{
			parent=dataBase;
			// Both tables are created here, so the WhTempls and DefaultWallTempls properties are
			// not null after construction.
			AddWhTempls();
			AddDefaultWallTempls();
		}

		#region 属性

		public DataBase Parent 
		{
			get
			{
				return parent;
			}
			set
			{
				parent=value;
			}
		}

		public Hashtable WhTempls 
		{
			get
			{
				return whTempls;
			}
		}
		#endregion

		#region 方法
		private void AddWhTempls()
		{
			try
			{
				whTempls=new Hashtable();
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public int AddWhTempl(WhTempl whTempl)
		{
			try
			{
				whTempl.Parent=this;
				int id=parent.AddCurrID();
				whTempl.ID=id;
				// Hashtable.Add throws on a key that is already present, and that exception is
				// caught and rethrown below with only its text.
				whTempls.Add(id,whTempl);
				this.parent.hCurrIDList.Add(id,whTempl);
				return id;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public void RemoveWhTempl(int ID)
		{
			try
			{
				whTempls.Remove(ID);
				parent.hCurrIDList.Remove(ID);
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public WhTempl GetWhTempl(int ID)
		{
			try
			{
				return (WhTempl)whTempls[ID];
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public bool LoadWhTempl(WhTempl whTempl)
		{
			try
			{
				whTempl.Parent=this;
				int id=whTempl.ID;
				// The check runs against the shared registry, so an ID held by a room or a default
				// template also makes this return false; whTempl.Parent is already set by then.
				if(parent.hCurrIDList.ContainsKey(id))
				{
					return false;
				}
				if(id>parent.CurrID)
				{
					parent.CurrID=id;
				}
				whTempls.Add(id,whTempl);
				this.parent.hCurrIDList.Add(id,whTempl);
				return true;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}



		public Hashtable DefaultWallTempls 
		{
			get
			{
				return defaultWallTempls;
			}
		}

		private void AddDefaultWallTempls()
		{
			try
			{
				defaultWallTempls=new Hashtable();
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		/// <summary>
		/// 载入默认围护结构模板
		/// </summary>
		public void LoadDefaultWallTempls()
		{
			try
			{
				//图纸上没有围护结构时，载入默认围护结构模板,注意：其id名，取值必须和图纸上围护结构模板一致
				defaultWallTempls=new Hashtable();
				DefaultWallTempl defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=51;
				defaultWallTempl.Name="屋面";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=37;
				defaultWallTempl.Name="天窗";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=29;
				defaultWallTempl.Name="外墙";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=31;
				defaultWallTempl.Name="外窗";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=7;
				defaultWallTempl.Name="内墙";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=13;
				defaultWallTempl.Name="内窗";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=63;
				defaultWallTempl.Name="楼板";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);
		
				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=35;
				defaultWallTempl.Name="外门";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				defaultWallTempl=new DefaultWallTempl(this);
				defaultWallTempl.ID=17;
				defaultWallTempl.Name="内门";
				this.defaultWallTempls.Add(defaultWallTempl.ID,defaultWallTempl);
				parent.hCurrIDList.Add(defaultWallTempl.ID,defaultWallTempl);

				// CurrID is set, not raised, to 64, one above the largest fixed ID 63, so a CurrID
				// of 100 before the call drops to 64.
				parent.CurrID=64;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public int AddDefaultWallTempl(DefaultWallTempl defaultWallTempl)
		{
			try
			{
				defaultWallTempl.Parent=this;
				// Any ID already on the template is overwritten by the generated one.
				int id=parent.AddCurrID();
				defaultWallTempl.ID=id;
				defaultWallTempls.Add(id,defaultWallTempl);
				this.parent.hCurrIDList.Add(id,defaultWallTempl);
				return id;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public void RemoveDefaultWallTempl(int ID)
		{
			try
			{
				defaultWallTempls.Remove(ID);
				this.parent.hCurrIDList.Remove(ID);
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public void ClearDefaultWallTempl()
		{
			try
			{
				int defaultWallTemplID;
				// Registry entries are removed while this table is enumerated, and the table
				// itself is cleared only after the loop, because changing a Hashtable during
				// foreach throws. Each key is a boxed int turned back through its text, so 51
				// becomes "51" and then 51.
				foreach(DictionaryEntry de in defaultWallTempls)
				{
					defaultWallTemplID=int.Parse(de.Key.ToString());
					parent.hCurrIDList.Remove(defaultWallTemplID);
				}
				defaultWallTempls.Clear();
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public DefaultWallTempl GetDefaultWallTempl(int ID)
		{
			try
			{
				// An absent ID gives null, not an exception.
				return (DefaultWallTempl)defaultWallTempls[ID];
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}

		public bool LoadDefaultWallTempl(DefaultWallTempl defaultWallTempl)
		{
			try
			{
				defaultWallTempl.Parent=this;
				int id=defaultWallTempl.ID;
				if(parent.hCurrIDList.ContainsKey(id))
				{
					return false;
				}
				// Raising CurrID to a loaded ID, for example from 64 to 70, keeps CurrID at least
				// as large as every loaded ID.
				if(id>parent.CurrID)
				{
					parent.CurrID=id;
				}
				defaultWallTempls.Add(id,defaultWallTempl);
				this.parent.hCurrIDList.Add(id,defaultWallTempl);
				return true;
			}
			catch(Exception exc)
			{
				throw new Exception(exc.ToString());
			}
		}
		#endregion

	}
}
