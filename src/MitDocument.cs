/*
 * Holds one document's data as public scalar fields plus three private tables. Each table is
 * stored as parallel arrays and is reached only through get and set methods that take a row index.
 * The constructor gives each table its default size and resets the scalars it names. Setting a
 * table's size replaces every array of that table, so it must be called before rows are filled,
 * and it erases any rows already stored. No method computes totals or checks values.
 */
using System;

namespace garvadex
{
	public class MitDocument
	{
		// テーブルサイズ
		private const int TBL_MAX = 20;
		/// <summary>
		/// These constants are the default row counts the constructor uses: TBL_MAX for the sib
		/// table, WRB_MAX for the wrb table and SNT_MAX for the snt table.
		/// </summary>
		private const int WRB_MAX = 10;
		private const int SNT_MAX = 15;
		
		// 車種区分 定数　サーバ／クライアント共通
		public const int SIBID_SANPAI     = 90; // 産廃表
		public const int SIBID_SONOTA     = 99; // その他
		

		// 非pbl変数 サーバ／クライアント共通
		private int wrbTblMax;
		/// <summary>
		/// Each size field holds the current length of every array in its table. It changes only
		/// through the matching set method, which reallocates the arrays at the same time and so
		/// keeps the two in step.
		/// </summary>
		private int sibTblMax;
		private int sntTblMax;

		public int mitNo;
		public String mitTitle;
		public DateTime mitDate;
		public int syasyuKbn;
		public String oksName;
		public String syamei;
		public String tourokuBango;
		public int syodoJG;
		public int syodoJY;
		public int syodoJM;
		public DateTime syodoDate;
		public int sknJG;
		public int sknJY;
		public int sknJM;
		public int sknJD;
		public DateTime sknDate;
		public int soukouKyori;
		public int kihonKin;
		public int syhJibaiKin;
		public int syhJyuryozeiKin;
		public int syhInshiKin;
		public int syhHoanKensaKin;
		public int syhTesuryoKin;
		public int waribikiMaeKin;
		/// <summary>
		/// These three arrays form the wrb table: row i is wrbEnabled[i], wrbName[i] and wrbKin[i]
		/// taken together.
		/// </summary>
		private bool[] wrbEnabled;
		private String[] wrbName;
		private int[] wrbKin;
		public int waribikiKin;
		public int fbpPadShoeKbn;
		public int fbpCycle;
		public int fbpZanryo;
		public int rbpPadShoeKbn;
		public int rbpCycle;
		public int rbpZanryo;
		public int ftiTireSize;
		public int ftiZanryo;
		public int rtiTireSize;
		public int rtiZanryo;
		public int monthKm;
		/// <summary>
		/// These twelve arrays form the sib table and share one row index and one length,
		/// sibTblMax. A row is never stored as an object, so each field of a row must be written
		/// through its own setter using the same index.
		/// </summary>
		private int[] sibId;
		private bool[] sibEnabled;
		private int[] sibKbn;
		private int[] hntKbn;
		private String[] sibName;
		private int[] sibSgyKin;
		private int[] sibBtnKin;
		private double[] sibBhnSry;
		private int[] sibStdSgyKin;
		private int[] sibStdBtnKin;
		private DateTime[] sibNextChangeDate;
		private int[] sibNextChangeKm;
		/// <summary>
		/// These eleven arrays form the snt table, which has the sib layout without the id array.
		/// Its rows are indexed from 0 to sntTblMax minus one.
		/// </summary>
		private bool[] sntEnabled;
		private int[] sntSibKbn;
		private int[] sntHntKbn;
		private String[] sntName;
		private int[] sntSgyKin;
		private int[] sntBtnKin;
		private double[] sntBhnSry;
		private int[] sntStdSgyKin;
		private int[] sntStdBtnKin;
		private DateTime[] sntNextChangeDate;
		private int[] sntNextChangeKm;

		public MitDocument()
		{
			wrbTblMax = WRB_MAX;
			sibTblMax = TBL_MAX;
			sntTblMax = SNT_MAX;

			mitNo = 0;
			mitDate = DateTime.Now;
			syasyuKbn = 0;
			oksName = "";
			syamei = "";
			tourokuBango = "";
			syodoJG = 0;
			syodoJY = 0;
			syodoJM = 0;
			syodoDate = DateTime.Now;
			sknJG = 0;
			sknJY = 0;
			sknJM = 0;
			sknJD = 0;
			// sknDate starts at tick zero, which equals DateTime.MinValue, whereas mitDate and
			// syodoDate start at the current time.
			sknDate = new DateTime(0L);
			soukouKyori = 0;
			kihonKin = 0;
			syhJibaiKin = 0;
			syhJyuryozeiKin = 0;
			syhInshiKin = 0;
			syhHoanKensaKin = 0;
			syhTesuryoKin = 0;
			waribikiMaeKin = 0;
			// The table arrays are created here, partway through the field resets. Fields this
			// constructor does not name, such as mitTitle and monthKm, keep their language
			// defaults of null and 0.
			setWrbTblMax(wrbTblMax);
			waribikiKin = 0;
			fbpPadShoeKbn = 0;
			fbpCycle = 0;
			fbpZanryo = 0;
			rbpPadShoeKbn = 0;
			rbpCycle = 0;
			rbpZanryo = 0;
			ftiTireSize = 0;
			ftiZanryo = 0;
			rtiTireSize = 0;
			rtiZanryo = 0;
			setSibTblMax(sibTblMax);
			setSntTblMax(sntTblMax);
		}

		public int getWrbTblMax(){
			return wrbTblMax;
		}

		/// <summary>
		/// Replaces all three wrb arrays with new ones of length maxValue, so every row goes back
		/// to false, null and 0 even when the size is unchanged. A negative maxValue makes array
		/// creation throw OverflowException after wrbTblMax has already been assigned.
		/// </summary>
		public void setWrbTblMax(int maxValue){
			wrbTblMax = maxValue;
			wrbEnabled = new bool[wrbTblMax];
			wrbName = new String[wrbTblMax];
			wrbKin = new int[wrbTblMax];
		}

		public int getSibTblMax(){
			return sibTblMax;
		}

		/// <summary>
		/// Resets all twelve sib arrays the same way: new DateTime entries hold DateTime.MinValue
		/// and new names hold null.
		/// </summary>
		public void setSibTblMax(int maxValue){
			sibTblMax = maxValue;
			sibId = new int[sibTblMax];
			sibEnabled = new bool[sibTblMax];
			sibKbn = new int[sibTblMax];
			hntKbn = new int[sibTblMax];
			sibName = new String[sibTblMax];
			sibSgyKin = new int[sibTblMax];
			sibBtnKin = new int[sibTblMax];
			sibBhnSry = new double[sibTblMax];
			sibStdSgyKin = new int[sibTblMax];
			sibStdBtnKin = new int[sibTblMax];
			sibNextChangeDate = new DateTime[sibTblMax];
			sibNextChangeKm = new int[sibTblMax];
		}

		public int getSntTblMax(){
			return sntTblMax;
		}

		/// <summary>
		/// Resets the snt arrays the same way. A size of 0 is accepted, and after it every indexed
		/// snt accessor throws.
		/// </summary>
		public void setSntTblMax(int maxValue){
			sntTblMax = maxValue;
			sntEnabled = new bool[sntTblMax];
			sntSibKbn = new int[sntTblMax];
			sntHntKbn = new int[sntTblMax];
			sntName = new String[sntTblMax];
			sntSgyKin = new int[sntTblMax];
			sntBtnKin = new int[sntTblMax];
			sntBhnSry = new double[sntTblMax];
			sntStdSgyKin = new int[sntTblMax];
			sntStdBtnKin = new int[sntTblMax];
			sntNextChangeDate = new DateTime[sntTblMax];
			sntNextChangeKm = new int[sntTblMax];
		}

		/// <summary>
		/// None of the indexed accessors checks the range itself, so an idx outside 0 to size minus
		/// one throws IndexOutOfRangeException from the array. For example, getWrbEnabled(10)
		/// throws with the default size of 10.
		/// </summary>
		public bool getWrbEnabled(int idx){
			return wrbEnabled[idx];
		}

		public void setWrbEnabled(int idx, bool val){
			wrbEnabled[idx] = val;
		}

		public String getWrbName(int idx){
			return wrbName[idx];
		}

		public void setWrbName(int idx, String val){
			wrbName[idx] = val;
		}

		public int getWrbKin(int idx){
			return wrbKin[idx];
		}

		public void setWrbKin(int idx, int val){
			wrbKin[idx] = val;
		}

		public int getSibId(int idx){
			return sibId[idx];
		}

		public void setSibId(int idx, int val){
			sibId[idx] = val;
		}

		public bool getSibEnabled(int idx){
			return sibEnabled[idx];
		}

		public void setSibEnabled(int idx, bool val){
			sibEnabled[idx] = val;
		}

		public int getSibKbn(int idx){
			return sibKbn[idx];
		}

		public void setSibKbn(int idx, int val){
			sibKbn[idx] = val;
		}

		public int getHntKbn(int idx){
			return hntKbn[idx];
		}

		public void setHntKbn(int idx, int val){
			hntKbn[idx] = val;
		}

		/// <summary>
		/// Returns null for any row whose name was never set.
		/// </summary>
		public String getSibName(int idx){
			return sibName[idx];
		}

		public void setSibName(int idx, String val){
			sibName[idx] = val;
		}

		public int getSibSgyKin(int idx){
			return sibSgyKin[idx];
		}

		public void setSibSgyKin(int idx, int val){
			sibSgyKin[idx] = val;
		}

		public int getSibBtnKin(int idx){
			return sibBtnKin[idx];
		}

		public void setSibBtnKin(int idx, int val){
			sibBtnKin[idx] = val;
		}

		/// <summary>
		/// This is the only sib column stored as double; the other numeric sib columns are int.
		/// </summary>
		public double getSibBhnSry(int idx){
			return sibBhnSry[idx];
		}

		public void setSibBhnSry(int idx, double val){
			sibBhnSry[idx] = val;
		}

		public int getSibStdSgyKin(int idx){
			return sibStdSgyKin[idx];
		}

		public void setSibStdSgyKin(int idx, int val){
			sibStdSgyKin[idx] = val;
		}

		public int getSibStdBtnKin(int idx){
			return sibStdBtnKin[idx];
		}

		public void setSibStdBtnKin(int idx, int val){
			sibStdBtnKin[idx] = val;
		}

		public DateTime getSibNextChangeDate(int idx){
			return sibNextChangeDate[idx];
		}

		public void setSibNextChangeDate(int idx, DateTime val){
			sibNextChangeDate[idx] = val;
		}

		public int getSibNextChangeKm(int idx){
			return sibNextChangeKm[idx];
		}

		public void setSibNextChangeKm(int idx, int val){
			sibNextChangeKm[idx] = val;
		}

		public bool getSntEnabled(int idx){
			return sntEnabled[idx];
		}

		public void setSntEnabled(int idx, bool val){
			sntEnabled[idx] = val;
		}

		public int getSntSibKbn(int idx){
			return sntSibKbn[idx];
		}

		public void setSntSibKbn(int idx, int val){
			sntSibKbn[idx] = val;
		}

		public int getSntHntKbn(int idx){
			return sntHntKbn[idx];
		}

		public void setSntHntKbn(int idx, int val){
			sntHntKbn[idx] = val;
		}

		public String getSntName(int idx){
			return sntName[idx];
		}

		public void setSntName(int idx, String val){
			sntName[idx] = val;
		}

		public int getSntSgyKin(int idx){
			return sntSgyKin[idx];
		}

		public void setSntSgyKin(int idx, int val){
			sntSgyKin[idx] = val;
		}

		public int getSntBtnKin(int idx){
			return sntBtnKin[idx];
		}

		public void setSntBtnKin(int idx, int val){
			sntBtnKin[idx] = val;
		}

		public double getSntBhnSry(int idx){
			return sntBhnSry[idx];
		}

		public void setSntBhnSry(int idx, double val){
			sntBhnSry[idx] = val;
		}

		public int getSntStdSgyKin(int idx){
			return sntStdSgyKin[idx];
		}

		public void setSntStdSgyKin(int idx, int val){
			sntStdSgyKin[idx] = val;
		}

		public int getSntStdBtnKin(int idx){
			return sntStdBtnKin[idx];
		}

		public void setSntStdBtnKin(int idx, int val){
			sntStdBtnKin[idx] = val;
		}

		public DateTime getSntNextChangeDate(int idx){
			return sntNextChangeDate[idx];
		}

		public void setSntNextChangeDate(int idx, DateTime val){
			sntNextChangeDate[idx] = val;
		}

		public int getSntNextChangeKm(int idx){
			return sntNextChangeKm[idx];
		}

		public void setSntNextChangeKm(int idx, int val){
			sntNextChangeKm[idx] = val;
		}
	}
}
