/* Stand-in for managed_tdes.dll, the native Triple DES library whose managed_tdes_dec decrypts the
 * encrypted whitelist; it can't be had here. Triple DES (CBC, zero IV) through OpenSSL's libcrypto,
 * with a key of this stand-in's own. Built off Windows as libmanaged_tdes.so beside
 * SFC1200-HDFT.exe, where mono finds it for DllImport("managed_tdes.dll"). */
#include <string.h>
#include <openssl/evp.h>

static const unsigned char KEY[24] = "SFC1200-HDFT stand-in k";
static const unsigned char IV[8] = { 0 };

/* Runs whole 8-byte blocks of in through the cipher into out; returns the bytes written. */
static int tdes(const unsigned char *in, int len, unsigned char *out, int enc)
{
    int n = 0, m = 0;
    EVP_CIPHER_CTX *ctx = EVP_CIPHER_CTX_new();
    EVP_CipherInit_ex(ctx, EVP_des_ede3_cbc(), NULL, KEY, IV, enc);
    EVP_CIPHER_CTX_set_padding(ctx, 0);
    EVP_CipherUpdate(ctx, out, &n, in, len);
    EVP_CipherFinal_ex(ctx, out + n, &m);
    EVP_CIPHER_CTX_free(ctx);
    return n + m;
}

/* out_buf must hold org_buf_len rounded up to whole 8-byte blocks: the input is zero-padded. */
int managed_tdes_enc(const unsigned char *org_buf, unsigned int org_buf_len, unsigned char *out_buf)
{
    unsigned int len = (org_buf_len + 7) / 8 * 8;
    memset(out_buf, 0, len);
    memcpy(out_buf, org_buf, org_buf_len);
    return tdes(out_buf, len, out_buf, 1);
}

/* out_buf must hold enc_buf_len bytes; a trailing part of less than a block is left out. */
int managed_tdes_dec(const unsigned char *enc_buf, unsigned int enc_buf_len, unsigned char *out_buf)
{
    memset(out_buf, 0, enc_buf_len);
    return tdes(enc_buf, enc_buf_len / 8 * 8, out_buf, 0);
}
