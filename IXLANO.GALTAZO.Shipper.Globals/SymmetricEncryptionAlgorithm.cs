/*
 * Symmetric cipher choices with no access modifier, so only this assembly can use them; default 0
 * is Default.
 */
namespace IXLANO.GALTAZO.Shipper.Globals
{
    enum SymmetricEncryptionAlgorithm
    {
        Default = 0, 

        Rijndael_128 = 1,
        Rijndael_192 = 2,
        Rijndael_256 = 3,

        RC2_40 = 4,
        RC2_64 = 5,
        RC2_128 = 6,

        DES = 7, 

        TripleDES_128 = 8,
        TripleDES_192 = 9,
    }
}
