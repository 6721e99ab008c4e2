namespace Sylavex.EngineeringService.Stabs
{
   public class Kstab
    {


        public double[,] UO;
        public int UU {get;set;}//      index for external load code
        public int VV{get;set;}//      loadtype
        public int WW{get;set;}//      design situation index
        public int TK{get;set;}//      arch dam cs FlagNarrow
        public double X1 {get;set;}//     check section y
        public double Y1{get;set;}//      check section x
        public double DP{get;set;}//      check section area

        public int AA0{get;set;}//      arch dam type switch

        public int AA1{get;set;}//      read in external load
        public int AA2{get;set;}//      is consider online load
        public int AA3{get;set;}//      is consider bar load
        public int AA4{get;set;}//      is arch dam
        public int AA5{get;set;}//      is beam settlement for real time calculate beam axis
        public int AA6{get;set;}//      load state
        public double AA7{get;set;}//     ratio for S of Vbar
        public double AA8{get;set;}//      design value for coefficient of friction for S<=0
        public double AA9{get;set;}//      design value for coefficient of friction for S>0
        public double AA10{get;set;}//      cohesion design value (S<=0)
        public double AA11{get;set;}//      cohesion design value (S>0)
        public double AA12{get;set;}//     coefficient of rock cutting
        public double AA13{get;set;}//     safety factor Kc for anti-sliding stability
        public double AA14{get;set;}//      sliding ragion safety factor Kc
        public double AA15{get;set;}//      collapse ragion safety factor Kc
        public double AA16{get;set;}//      abutment ragion safety factor Kc
        public double AA17{get;set;}//      exterior load unit weight
        public void  goREM1sub1015(){

        switch(VV){

          case 0:
          break;
          case 1:
          break;
          case 2:
          break;
          case 3:
          break;
        }

        goRemZ1sub1600();

        }


        public void goRemZ1sub1600(){
        }

        public  void  goRemZ2sub2085(){
        }


        public  void goRemZ3sub3020(){
        }

        public  void goRemZ4sub3485(){
        }

        public double[] XX = new double[80];
        public double[] YY = new double[80];
        public int[,] CN = new int[80, 2];
        public int[] OS = new int[80];
        public int[] OI = new int[80];
        public int[] OC = new int[80];
        public double[] MO = new double[80];
        public double[] CA = new double[80];
        public double[] RV = new double[80];
        public double[] XK = new double[80];
        public double[] YK = new double[80];
             }
            }
