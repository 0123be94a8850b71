#!/usr/bin/env bash
# Gives this machine the certificate a user of the program would have: a test CA and a signer
# certificate shaped like an ICP-Brasil one (digitalSignature, an e-mail, the CPF otherName
# 2.16.76.1.3.1), put into Mono's CurrentUser store "My" with its private key (also opened as
# "MY"), with the CA trusted and its empty CRL. Does nothing when the store already holds it.
set -eu
certs="$HOME/.config/.mono/certs"
if certmgr -list -c My 2>/dev/null | grep -q "FULANO DE TAL TESTE"; then exit 0; fi
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
cd "$work"
cat > signer.cnf <<'CNF'
[ext]
basicConstraints = CA:FALSE
keyUsage = critical, digitalSignature, nonRepudiation, keyEncipherment
extendedKeyUsage = clientAuth, emailProtection
subjectAltName = @alt
[alt]
email.1 = fulano.teste@mail.example
otherName.1 = 2.16.76.1.3.1;FORMAT:ASCII,OCT:0101198012345678909000000000000000000000000000SSPSP
CNF
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/C=BR/O=ICP-Brasil/OU=Teste/CN=AC Teste Assinador" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout ca.key -out ca.pem 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/C=BR/O=ICP-Brasil/OU=Secretaria da Receita Federal do Brasil - RFB/OU=RFB e-CPF A1/CN=FULANO DE TAL TESTE:12345678909" \
    -keyout signer.key -out signer.csr 2>/dev/null
openssl x509 -req -in signer.csr -CA ca.pem -CAkey ca.key -CAcreateserial -days 1825 -extfile signer.cnf -extensions ext -out signer.pem 2>/dev/null
openssl pkcs12 -export -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -passout pass:teste -inkey signer.key -in signer.pem -out signer.pfx
openssl x509 -in ca.pem -outform der -out ca.cer
# An empty CRL of the CA, so that chain checks find the signer not revoked.
touch index.txt
printf '[ca]\ndefault_ca = teste\n[teste]\ndatabase = index.txt\ndefault_md = sha256\ncrlnumber = crlnumber\ncrl_extensions = crl_ext\n[crl_ext]\nauthorityKeyIdentifier = keyid:always\n' > ca.cnf
echo 01 > crlnumber
openssl ca -config ca.cnf -gencrl -keyfile ca.key -cert ca.pem -crldays 3650 -out ca.crl.pem 2>/dev/null
openssl crl -in ca.crl.pem -outform der -out ca.crl
certmgr -add -c -p teste My signer.pfx >/dev/null
certmgr -importKey -p teste My signer.pfx >/dev/null
certmgr -add -c Trust ca.cer >/dev/null
certmgr -add -crl Trust ca.crl >/dev/null
[ -e "$certs/MY" ] || ln -s My "$certs/MY"
echo "certificado de teste instalado em $certs/My"
