/*
 * Holds one row of lighting-standard data, together with the ID it was looked up by. Every value
 * is stored as the raw string read from the database, with no parsing or checks, so callers must
 * convert numeric values such as power density or Ra themselves. All properties are plain get/set
 * wrappers over private fields, and the constructor is the only place that fills them all at once.
 */
namespace WelviVio.Revit.MEP.Calculator
{
    public class DataBuidingType
    {
        private string place;
        /// <summary>
        /// Receives the ReferencePlane column value, despite the field's name.
        /// </summary>
        private string referencePlace;
        private string powerDensityNowV;
        private string powerDensityObjV;
        private string illuminancestandard;
        private string glarevalue;
        private string ra;
        private string id;

        public string Place
        {
            get { return place; }
            set { place = value; }
        }
        public string ReferencePlace
        {
            get { return referencePlace; }
            set { referencePlace = value; }
        }

        public string PowerDensityNowV
        {
            get { return powerDensityNowV; }
            set { powerDensityNowV = value; }
        }

        public string PowerDensityObjV
        {
            get { return powerDensityObjV; }
            set { powerDensityObjV = value; }
        }

        public string Illuminancestandard
        {
            get { return illuminancestandard; }
            set { illuminancestandard = value; }
        }

        public string Glarevalue
        {
            get { return glarevalue; }
            set { glarevalue = value; }
        }

        public string Ra
        {
            get { return ra; }
            set { ra = value; }
        }

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Argument order follows the column order of the IllAndPower query. Id is set from eid,
        /// which BuidingTypeClass passes as its lookup ID rather than a value read from the row.
        /// </summary>
        public DataBuidingType( string place, string  referencePlace,string powerDensityNowV,
                                 string  powerDensityObjV, string illuminancestandard, string glarevalue,
                                 string ra, string  eid)
        {
            Place = place;
            ReferencePlace =    referencePlace;
            PowerDensityNowV =  powerDensityNowV;
            PowerDensityObjV =powerDensityObjV;
            Illuminancestandard =   illuminancestandard;
            Glarevalue =    glarevalue;
            Ra =    ra;
           Id=eid;
        }
    }
}
